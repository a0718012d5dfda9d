/*
 * Runs the screen for a 4×4 gem-merging board with two reward tracks, one for score and one for
 * gem level. A swipe on the drag area becomes a direction code that is sent through GemRefineMode.
 * The next data update with code 2 either snaps every cell to the server's gem list or, when a
 * move is pending, starts slide tweens computed from TemGemList. Update ends those tweens after a
 * fixed time and refreshes again, and that refresh places the new levels. The flags b_SendMove and
 * b_IsPlayTween, together with i_MoveDir, carry this sequence between the handlers, and the reward
 * rows built by InitReward must exist before any refresh reads them.
 */
namespace com.game.module.GemRefine
{
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.effect;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.utils;
    using Com.Game.Module.Camp;
    using Com.Game.Module.CommonNewItemsAlert;
    using Com.Game.Module.GemRefine;
    using Com.Game.Module.Manager;

    using Object = UnityEngine.Object;

    [Hotfix]
    public class GemRefineGameView : BaseView<GemRefineGameView>
    {
        public UISlider m_RewScoreSlider;
        public UIGrid m_RewScoreGrid;
        public UILabel lab_Score;
        public GameObject m_RewScoreGridItem;
        public UISlider m_RewGemSlider;
        public UIGrid m_RewGemGrid;
        public UILabel lab_Gem;
        public GameObject m_RewGemGridItem;
        public UILabel lab_free;
        public UILabel lab_bz;
        /// <summary>
        /// Score reward rows in the same order as GemRewardByType(SCORE), so index i also selects
        /// scoreReward[i] and the i-th slider step; created once by InitReward.
        /// </summary>
        private List<RefineInfo> m_RewScroeList;
        /// <summary>
        /// Gem-level reward rows, kept index-aligned with GemRewardByType(GEM) and gemReward in the
        /// same way.
        /// </summary>
        private List<RefineInfo> m_RewGemList;
        public GameObject m_GameGrid;
        public GameObject m_GameItem;
        public GameObject m_GameBgItem;
        /// <summary>
        /// The 16 board cells, stored row by row so index row*4+col matches the byte at the same
        /// index in gemList and TemGemList.
        /// </summary>
        private List<GameCell> m_GameObjList;
        /// <summary>
        /// True from the moment a swipe is sent until the next code-2 refresh answers it; while it
        /// is set, further swipes are ignored and the board is not snapped.
        /// </summary>
        private bool b_SendMove;
        /// <summary>
        /// Direction of the pending move (0 left, 1 right, 2 up, 3 down), or -1 when no move is
        /// waiting to be animated.
        /// </summary>
        private int i_MoveDir;
        /// <summary>
        /// True while slide tweens run; Update clears it after f_PlayTime plus 0.05 s, and swipes
        /// are ignored in the meantime.
        /// </summary>
        private bool b_IsPlayTween;
        private string s_ConfirmStr;
        private SysPriceVo BackPrice;
        private SysPriceVo StartPrice;
        /// <summary>
        /// Number of free starts; starts while times is below this cost nothing, and later ones
        /// index the start price table at times minus this value.
        /// </summary>
        private uint i_FreeStartNum;
        /// <summary>
        /// Height shared out among the reward rows of each track, so row spacing is this value
        /// divided by the row count.
        /// </summary>
        private float i_SliderLength;
        /// <summary>
        /// Distance between neighbouring cells on both axes; board slot (x, y) sits at (x*width,
        /// -y*width).
        /// </summary>
        private float i_GameCellWidth;
        public float f_PlayCurrTime;
        /// <summary>
        /// Slide tween duration in seconds, also used by Update to decide when a move animation is
        /// over.
        /// </summary>
        public float f_PlayTime;
        /// <summary>
        /// Slider fill fraction at each reward threshold, in order; GetSBBarRate indexes it
        /// alongside the thresholds, so a track can hold at most six rewards.
        /// </summary>
        private float[] stepRates;

        public GemRefineGameView()
        {
            this.i_MoveDir = -1;
            this.i_FreeStartNum = 1;
            this.i_SliderLength = 320f;
            this.i_GameCellWidth = 87.5f;
            this.f_PlayTime = 0.1f;
            this.stepRates = new float[] {  0.093f, 0.3f, 0.502f, 0.712f, 0.917f, 1f };
        }

        public override string url
        {
            get
            {
                return "UI/Camp/GemRefineGameView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Turns a swipe vector into a move code: 0 left, 1 right, 2 up, 3 down. The horizontal
        /// checks run last and override the vertical result when the horizontal part dominates. The thresholds
        /// are uneven: 0.25 for up and right, -0.75 for down and left. A weak or diagonal swipe
        /// that fits no band stays at 0.
        /// </summary>
        protected int CacheAngel(Vector3 dir)
        {
            int moveDir = 0;
            float num = Vector3.Dot(Vector3.up, dir.normalized);
            float num2 = Vector3.Dot(Vector3.right, dir.normalized);
            if (num >= 0.25f)
            {
                moveDir = 2;
            }
            else if (num <= -0.75f)
            {
                moveDir = 3;
            }
            // Example: a swipe of (1, 1, 0) gives 0.707 on both axes, so the first check picks 2,
            // and the right test fails because 0.707 is not greater than |0.707|, which leaves up.
            if (num2 > 0.25f && num2 > Mathf.Abs(num))
            {
                moveDir = 1;
            }
            else if (num2 < -0.75f)
            {
                moveDir = 0;
            }
            return moveDir;
        }

        /// <summary>
        /// Places one cell of a line that is being collapsed toward an edge, using par as the
        /// running state of that line. CuLvl is this cell's level, LaLvl is the level of the last
        /// placed gem that may still merge, and MovePos is the next free slot. A gem equal to LaLvl
        /// slides onto the previous gem's slot and clears LaLvl, so three equal gems merge only the
        /// first two. Example, moving row [2,2,2,0] left: the targets are x=0, x=0, then x=1.
        /// </summary>
        private void CalcGameTween(List<byte> gemlist, GameCalcTweenData par, int i, int j, int Xdir, int Ydir)
        {
            int num = (i * 4) + j;
            par.CuLvl = gemlist[num];
            // Empty cells (level 0) are skipped without advancing the slot, which is what packs
            // the gems against the edge.
            if (par.CuLvl != 0)
            {
                if (par.CuLvl == par.LaLvl)
                {
                    par.LaLvl = 0;
                    // Steps back one slot onto the gem it merges with; the advance at the end then
                    // returns the slot to where it was, so the merged pair occupies a single slot.
                    par.MovePosX -= Xdir;
                    par.MovePosY -= Ydir;
                    // Y is negated because row numbers grow downward, matching the layout built in
                    // Init.
                    this.m_GameObjList[num].m_Tween.to = new Vector3(((float) par.MovePosX) * this.i_GameCellWidth, ((float) par.MovePosY) * -this.i_GameCellWidth, 0f);
                    this.m_GameObjList[num].m_Tween.enabled = true;
                    this.m_GameObjList[num].m_Tween.Replay(true);
                }
                else
                {
                    par.LaLvl = par.CuLvl;
                    this.m_GameObjList[num].m_Tween.to = new Vector3(((float) par.MovePosX) * this.i_GameCellWidth, ((float) par.MovePosY) * -this.i_GameCellWidth, 0f);
                    this.m_GameObjList[num].m_Tween.enabled = true;
                    this.m_GameObjList[num].m_Tween.Replay(true);
                }
                par.MovePosX += Xdir;
                par.MovePosY += Ydir;
            }
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GemRefineMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<GemRefineMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        /// <summary>
        /// Reacts to GemRefineMode updates. Code 2 refreshes the tracks and the board and, when the
        /// board holds no gem, immediately sends or offers a new start. Code 3 shows a notice, and
        /// code 5 lists the rewards recorded in m_GemInfoCopy.
        /// </summary>
        public void DataUpdated(object sender, int code)
        {
            int num7;
            string format;
            List<SysGemRewardVo> list;
            int num2;
            int num4;
            switch (code)
            {
                case 2:
                    this.SetRewardScore();
                    // Any nonzero cell means a game is in progress, so no start is offered.
                    if (Singleton<GemRefineMode>.Instance.m_GemInfo.gemList.FindAll((o) => (o > 0)).Count != 0)
                    {
                        break;
                    }
                    // Still within the free starts, so the game starts without asking.
                    if (this.i_FreeStartNum > Singleton<GemRefineMode>.Instance.m_GemInfo.times)
                    {
                        Singleton<GemRefineMode>.Instance.SendStart();
                        break;
                    }
                    if (this.StartPrice == null)
                    {
                        this.StartPrice = BaseDataMgr.instance.GetSysPriceVos(4913);
                    }
                    // The free-start branch above guarantees that times is at least i_FreeStartNum
                    // here, so this unsigned difference does not wrap. Example: with one free
                    // start and times 3, price index 2 is used.
                    num7 = (int) (Singleton<GemRefineMode>.Instance.m_GemInfo.times - this.i_FreeStartNum);
                    // Past the end of the price table no more starts are sold, so only the limit
                    // notice is shown.
                    if (num7 >= this.StartPrice.diam.Length)
                    {
                        ConfirmMgr.Instance.ShowOkAlertClose(LanguageManager.GetWord("GemRefineGameView_1200"), "OK", null, "");
                        break;
                    }
                    format = string.Format(LanguageManager.GetWord("GemRefineGameView_1100"), this.StartPrice.diam[num7], StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType) this.StartPrice.money));
                    ConfirmMgr.Instance.ShowCommonAlert2(format, "GEMREFINESTART", () => Singleton<GemRefineMode>.Instance.SendStart(), "", null, "");
                    break;

                case 3:
                    ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("GemRefineGameView_1600"), "OK", null, "");
                    break;

                case 5:
                    if (Singleton<GemRefineMode>.Instance.m_GemInfoCopy != null)
                    {
                        num2 = 0;
                        list = Singleton<GemRefineMode>.Instance.GemRewardByType(Com.Game.Module.GemRefine.GemRefineMode.REWARDTYPE.SCORE);
                        // Entries in state 1, the state that SetSlider makes claimable, are added
                        // to the new-items alert using the item id and count of the reward at the
                        // same index.
                        for (int i = 0; i < Singleton<GemRefineMode>.Instance.m_GemInfoCopy.scoreReward.Count; i++)
                        {
                            if (Singleton<GemRefineMode>.Instance.m_GemInfoCopy.scoreReward[i] == 1)
                            {
                                num2++;
                                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(list[i].look[0][0], list[i].look[0][1], 0, 0);
                            }
                        }
                        list = Singleton<GemRefineMode>.Instance.GemRewardByType(Com.Game.Module.GemRefine.GemRefineMode.REWARDTYPE.GEM);
                        for (num4 = 0; num4 < Singleton<GemRefineMode>.Instance.m_GemInfoCopy.gemReward.Count; num4++)
                        {
                            if (Singleton<GemRefineMode>.Instance.m_GemInfoCopy.gemReward[num4] == 1)
                            {
                                num2++;
                                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(list[num4].look[0][0], list[num4].look[0][1], 0, 0);
                            }
                        }
                        // The alert is opened only if at least one item was added.
                        if (num2 > 0)
                        {
                            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                        }
                        // Cleared so the same rewards are not listed again on a later code 5.
                        Singleton<GemRefineMode>.Instance.m_GemInfoCopy = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles a claimed reward: code 3 carries the claim message, whose type and index look up
        /// the reward that is shown in the new-items alert.
        /// </summary>
        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 3)
            {
                Proto.GemProduceGetRewardMsg_107_6 msg = param as Proto.GemProduceGetRewardMsg_107_6;
                SysGemRewardVo vo2 = Singleton<GemRefineMode>.Instance.GemRewardByIndex(msg.type, msg.index);
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(vo2.look[0][0], vo2.look[0][1], 0, 0);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
                // Asks for fresh game info so the next code-2 refresh redraws the claimed row and
                // the sliders.
                Singleton<GemRefineMode>.Instance.SendGameInfo();
            }
        }

        /// <summary>
        /// Maps value onto slider fill using the ascending thresholds in steps and the fractions in
        /// stepRates. It finds the last threshold not above value by scanning every step without
        /// breaking, then interpolates linearly toward the next threshold's fraction. Below the
        /// first threshold the span runs from start to steps[0], with fractions 0 to stepRates[0].
        /// Example with steps {100, 200, ...}: value 150 gives 0.093 + 0.5 * 0.207 = 0.1965, and
        /// value 50 gives 0.5 * 0.093 = 0.0465.
        /// </summary>
        public float GetSBBarRate(uint[] steps, int value, int start = 0)
        {
            // At or beyond the last threshold the bar is full, which also keeps the loop from
            // reading steps[i + 1] past the end.
            if (value >= steps[steps.Length - 1])
            {
                return 1f;
            }
            float num = this.stepRates[0];
            float num2 = 0f;
            float num3 = start;
            float num4 = steps[0] - start;
            float num5 = 0f;
            for (int i = 0; i < steps.Length; i++)
            {
                if (value >= steps[i])
                {
                    num2 = this.stepRates[i];
                    num3 = steps[i];
                    num4 = steps[i + 1] - steps[i];
                    num = this.stepRates[i + 1] - this.stepRates[i];
                }
            }
            num5 = (value - num3) / num4;
            return (num2 + (num5 * num));
        }

        /// <summary>
        /// Clones obj under the grid once per reward, fills its label (name formatted with the
        /// reward value) and its item icon with the count from look[0], and records the reward in
        /// m_Vo.
        /// </summary>
        private void InitReward(List<SysGemRewardVo> list, List<RefineInfo> RewScroeList, UIGrid RewScoreGrid, string name, GameObject obj)
        {
            // Walking backwards while inserting at index 0 leaves RewScroeList in the same order
            // as list, so row i pairs with reward i and state i.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                SysGemRewardVo vo2 = list[i];
                RefineInfo info = new RefineInfo();
                info.ItemObj = NGUITools.AddChild(RewScoreGrid.gameObject, obj);
                info.ItemObj.SetActive(true);
                info.lab_Name.text = string.Format(name, vo2.value.ToString());
                info.m_Vo = vo2;
                info.m_ItemContainer.setGoods(vo2.look[0][0], 0, true, 0);
                info.m_ItemContainer.setItemCount(vo2.look[0][1], true, false);
                info.m_ItemContainer.isEnabled = true;
                info.m_ItemContainer.updateGoodsSprite(true);
                RewScroeList.Insert(0, info);
            }
            // Spreads the rows evenly over the track; for example, five rewards give a cell height
            // of 320 / 5 = 64.
            RewScoreGrid.cellHeight = this.i_SliderLength / ((float) RewScroeList.Count);
            RewScoreGrid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GemRefineMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<GemRefineMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        /// <summary>
        /// Requests the current game state and builds the reward rows if this view has not built
        /// them yet.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<GemRefineMode>.Instance.SendGameInfo();
            this.InitReward();
        }

        protected override void Init()
        {
            // Closing sends the camp score, sets Camp2048View's IsControl back to true and
            // requests rank info with argument 0 before the view closes.
            this.FindInChild<Button>("btn_close").onClick = o =>
            {
                Singleton<GemRefineMode>.Instance.SendCampScore();
                Singleton<Camp2048View>.Instance.IsControl = true;
                Singleton<GemRefineMode>.Instance.SendGameRankInfo(0);
                this.CloseView();
            };
            this.m_RewScoreSlider = this.FindInChild<UISlider>("left/slider");
            this.m_RewScoreGrid = this.FindInChild<UIGrid>("left/Grid");
            this.m_RewScoreGridItem = this.FindChild("left/Grid/Item");
            this.m_RewScoreGridItem.SetActive(false);
            this.lab_Score = this.FindInChild<UILabel>("left/lab_value");
            this.m_RewGemSlider = this.FindInChild<UISlider>("right/slider");
            this.m_RewGemGrid = this.FindInChild<UIGrid>("right/Grid");
            this.m_RewGemGridItem = this.FindChild("right/Grid/Item");
            this.m_RewGemGridItem.SetActive(false);
            this.lab_Gem = this.FindInChild<UILabel>("right/lab_value");
            this.lab_free = this.FindInChild<UILabel>("lab_free");
            this.lab_bz = this.FindInChild<UILabel>("lab_bz");
            this.m_GameGrid = this.FindChild("body/2048/Grid");
            this.m_GameItem = this.FindChild("body/2048/Grid/item");
            this.m_GameBgItem = this.FindChild("body/2048/Grid/bg");
            this.m_GameObjList = new List<GameCell>();
            // Builds the board: for each of the 16 slots, a background and a gem cell are cloned
            // at the slot position, with row i going down and column j going right.
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    GameObject obj2 = NGUITools.AddChild(this.m_GameGrid, this.m_GameBgItem);
                    obj2.transform.localPosition = new Vector3(((float) j) * this.i_GameCellWidth, ((float) i) * -this.i_GameCellWidth, 0f);
                    obj2 = NGUITools.AddChild(this.m_GameGrid, this.m_GameItem);
                    obj2.transform.localPosition = new Vector3(((float) j) * this.i_GameCellWidth, ((float) i) * -this.i_GameCellWidth, 0f);
                    GameCell item = new GameCell();
                    item.ItemObj = obj2;
                    // The home position is stored as the tween start; SetRewardScore uses it to
                    // put cells back after each move animation.
                    item.m_Tween.from = obj2.transform.localPosition;
                    item.m_Tween.duration = this.f_PlayTime;
                    this.m_GameObjList.Add(item);
                }
            }
            // Loaded once; its money type picks the currency icon next to lab_bz, and its diam
            // entries are the back-out costs.
            if (this.BackPrice == null)
            {
                this.BackPrice = BaseDataMgr.instance.GetSysPriceVos(4912);
            }
            this.FindInChild<UISprite>("lab_bz/label").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType) this.BackPrice.money);
            // Start button: free starts ask for a plain confirmation, later ones show the price at
            // index times minus free starts, and the limit notice appears once the price table is
            // used up.
            this.FindInChild<Button>("btn_start").onClick = delegate (GameObject o)
            {
                if (this.i_FreeStartNum > Singleton<GemRefineMode>.Instance.m_GemInfo.times)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("GemRefineGameView_1000"), "", () => Singleton<GemRefineMode>.Instance.SendStart(), "", null, "");
                }
                else
                {
                    if (this.StartPrice == null)
                    {
                        this.StartPrice = BaseDataMgr.instance.GetSysPriceVos(4913);
                    }
                    // The first branch ensures times is at least i_FreeStartNum, so this unsigned
                    // subtraction does not wrap.
                    uint priceIndex = Singleton<GemRefineMode>.Instance.m_GemInfo.times - this.i_FreeStartNum;
                    if (priceIndex < this.StartPrice.diam.Length)
                    {
                        string startStr = string.Format(LanguageManager.GetWord("GemRefineGameView_1100"), this.StartPrice.diam[priceIndex], StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType) this.StartPrice.money));
                        ConfirmMgr.Instance.ShowCommonAlert2(startStr, "GEMREFINESTART", () => Singleton<GemRefineMode>.Instance.SendStart(), "", null, "");
                    }
                    else
                    {
                        ConfirmMgr.Instance.ShowOkAlertClose(LanguageManager.GetWord("GemRefineGameView_1200"), "OK", null, "");
                    }
                }
            };
            // Return button calls UpdateAllReward and Send2048Over, then takes the same steps as
            // the close button.
            this.FindInChild<Button>("btn_return").onClick = delegate (GameObject o)
            {
                Singleton<GemRefineMode>.Instance.UpdateAllReward();
                Singleton<GemRefineMode>.Instance.Send2048Over();
                Singleton<GemRefineMode>.Instance.SendCampScore();
                Singleton<Camp2048View>.Instance.IsControl = true;
                Singleton<GemRefineMode>.Instance.SendGameRankInfo(0);
                this.CloseView();
            };
            // Back-out button: the cost is diam[1] once the game is over and diam[0] otherwise,
            // the same choice that lab_bz shows.
            this.FindInChild<Button>("btn_back").onClick = delegate (GameObject o)
            {
                if (Singleton<GemRefineMode>.Instance.m_GemInfo.isOver)
                {
                    this.s_ConfirmStr = string.Format(LanguageManager.GetWord("GemRefineGameView_1300"), this.BackPrice.diam[1], StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType) this.BackPrice.money));
                }
                else
                {
                    this.s_ConfirmStr = string.Format(LanguageManager.GetWord("GemRefineGameView_1400"), this.BackPrice.diam[0], StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType) this.BackPrice.money));
                }
                ConfirmMgr.Instance.ShowCommonAlert2(this.s_ConfirmStr, "GEMREFINEBACK", () => Singleton<GemRefineMode>.Instance.SendBackout(), "", null, "");
            };
            GameObject dragObj = this.FindChild("body/Drag");
            // The drag end hands over the drag vector. A swipe is sent only when no tween is
            // playing, no move is awaiting its reply, and the vector is longer than 50 units.
            dragObj.AddComponent<GemRefineDrag>().OnDragEndDelegate = delegate (Vector3 o_Target) {
                if ((!this.b_IsPlayTween && !this.b_SendMove) && (o_Target.magnitude > 50f))
                {
                    // Set before sending so a second swipe cannot go out before the reply arrives;
                    // the reply's code-2 refresh clears it.
                    this.b_SendMove = true;
                    this.i_MoveDir = this.CacheAngel(o_Target);
                    Singleton<GemRefineMode>.Instance.SendMove((byte) this.i_MoveDir);
                }
            };
        }

        /// <summary>
        /// Builds each reward track only once per view instance. The gem track's last row gets the
        /// GemRefineGameView_1900 text instead of the formatted one, so this step needs at least
        /// one gem reward.
        /// </summary>
        public void InitReward()
        {
            if (this.m_RewScroeList == null)
            {
                List<SysGemRewardVo> list = Singleton<GemRefineMode>.Instance.GemRewardByType(Com.Game.Module.GemRefine.GemRefineMode.REWARDTYPE.SCORE);
                this.m_RewScroeList = new List<RefineInfo>();
                this.InitReward(list, this.m_RewScroeList, this.m_RewScoreGrid, "{0}", this.m_RewScoreGridItem);
            }
            if (this.m_RewGemList == null)
            {
                List<SysGemRewardVo> list2 = Singleton<GemRefineMode>.Instance.GemRewardByType(Com.Game.Module.GemRefine.GemRefineMode.REWARDTYPE.GEM);
                this.m_RewGemList = new List<RefineInfo>();
                this.InitReward(list2, this.m_RewGemList, this.m_RewGemGrid, LanguageManager.GetWord("GemRefineGameView_1800"), this.m_RewGemGridItem);
                this.m_RewGemList[this.m_RewGemList.Count - 1].lab_Name.text = LanguageManager.GetWord("GemRefineGameView_1900");
            }
        }

        /// <summary>
        /// Refreshes the sliders, labels and board from m_GemInfo; it must not run before
        /// InitReward has built both row lists, because SetSlider reads them.
        /// </summary>
        public void SetRewardScore()
        {
            this.SetSlider(Com.Game.Module.GemRefine.GemRefineMode.REWARDTYPE.SCORE, this.m_RewScoreSlider);
            this.lab_Score.text = Singleton<GemRefineMode>.Instance.m_GemInfo.score.ToString();
            this.SetSlider(Com.Game.Module.GemRefine.GemRefineMode.REWARDTYPE.GEM, this.m_RewGemSlider);
            this.lab_Gem.text = Singleton<GemRefineMode>.Instance.m_GemInfo.gemLvl.ToString() + LanguageManager.GetWord("GemRefineGameView_1700");
            // Shows the remaining free starts, or 0 once times reaches i_FreeStartNum, which
            // avoids a wrapped unsigned difference.
            this.lab_free.text = (this.i_FreeStartNum > Singleton<GemRefineMode>.Instance.m_GemInfo.times) ? (this.i_FreeStartNum - Singleton<GemRefineMode>.Instance.m_GemInfo.times).ToString() : "0";
            this.lab_bz.text = (Singleton<GemRefineMode>.Instance.m_GemInfo.isOver ? this.BackPrice.diam[1] : this.BackPrice.diam[0]).ToString();
            // There are three cases. With no move pending and no tween running, the board snaps to
            // the server state. A pending move turns this refresh into the start of its animation.
            // A tween that is already running leaves the board alone until Update finishes it.
            if (!this.b_SendMove)
            {
                if (!this.b_IsPlayTween && (Singleton<GemRefineMode>.Instance.m_GemInfo.gemList != null))
                {
                    for (int j = 0; j < Singleton<GemRefineMode>.Instance.m_GemInfo.gemList.Count; j++)
                    {
                        // Resetting to the tween start undoes the offset left by the last slide
                        // before the new level is shown in place.
                        this.m_GameObjList[j].ItemObj.transform.localPosition = this.m_GameObjList[j].m_Tween.@from;
                        this.m_GameObjList[j].SetGem(Singleton<GemRefineMode>.Instance.m_GemInfo.gemList[j]);
                    }
                }
            }
            else
            {
                // The reply to a swipe starts the slide tweens but does not set new levels; Update
                // calls this method again when the tweens end, and that second call takes the snap
                // branch above.
                this.b_SendMove = false;
                if (this.i_MoveDir != -1)
                {
                    this.b_IsPlayTween = true;
                    this.SetTweenPoint(this.i_MoveDir);
                    this.i_MoveDir = -1;
                }
            }
        }

        public void StopTween()
        {
            foreach (GameCell cell in this.m_GameObjList)
            {
                cell.m_Tween.enabled = false;
            }
        }

        /// <summary>
        /// Starts slide tweens for every gem of TemGemList in direction dir. Each line is scanned
        /// from the edge the gems move toward, with the slot counter starting at that edge and
        /// moving inward, so merges pair up from that edge. The same state object is reset at the
        /// start of each line, and a dir outside 0 to 3 starts nothing.
        /// </summary>
        private void SetTweenPoint(int dir)
        {
            List<byte> gemList = Singleton<GemRefineMode>.Instance.TemGemList;
            GameCalcTweenData data = new GameCalcTweenData();
            switch (dir)
            {
                case 0:
                    for (int row = 0; row < 4; row++)
                    {
                        data.LaLvl = 0;
                        data.MovePosX = 0;
                        data.MovePosY = row;
                        for (int col = 0; col < 4; col++)
                        {
                            this.CalcGameTween(gemList, data, row, col, 1, 0);
                        }
                    }
                    break;

                // Right: rows are scanned from column 3 down to 0, with slots filling leftward
                // from x = 3.
                case 1:
                    for (int row = 0; row < 4; row++)
                    {
                        data.LaLvl = 0;
                        data.MovePosX = 3;
                        data.MovePosY = row;
                        for (int col = 3; col >= 0; col--)
                        {
                            this.CalcGameTween(gemList, data, row, col, -1, 0);
                        }
                    }
                    break;

                // Up means toward row 0, since rows grow downward; columns are scanned from row 0,
                // with slots filling from y = 0.
                case 2:
                    for (int col = 0; col < 4; col++)
                    {
                        data.LaLvl = 0;
                        data.MovePosX = col;
                        data.MovePosY = 0;
                        for (int row = 0; row < 4; row++)
                        {
                            this.CalcGameTween(gemList, data, row, col, 0, 1);
                        }
                    }
                    break;

                // Down: columns are scanned from row 3 upward, with slots filling from y = 3.
                case 3:
                    for (int col = 0; col < 4; col++)
                    {
                        data.LaLvl = 0;
                        data.MovePosX = col;
                        data.MovePosY = 3;
                        for (int row = 3; row >= 0; row--)
                        {
                            this.CalcGameTween(gemList, data, row, col, 0, -1);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Updates one reward track. Each row's gray state, effect and click action come from its
        /// state byte. Thresholds are collected from the row rewards, and the slider is filled from
        /// the score or the gem level via GetSBBarRate.
        /// </summary>
        private void SetSlider(Com.Game.Module.GemRefine.GemRefineMode.REWARDTYPE RewType, UISlider slider)
        {
            List<SysGemRewardVo> rewards = Singleton<GemRefineMode>.Instance.GemRewardByType(RewType);
            List<byte> states;
            List<RefineInfo> infos;
            if (RewType == Com.Game.Module.GemRefine.GemRefineMode.REWARDTYPE.SCORE)
            {
                states = Singleton<GemRefineMode>.Instance.m_GemInfo.scoreReward;
                infos = this.m_RewScroeList;
            }
            else
            {
                states = Singleton<GemRefineMode>.Instance.m_GemInfo.gemReward;
                infos = this.m_RewGemList;
            }
            // Thresholds are taken in row order, which matches the reward list order, and
            // GetSBBarRate expects them in ascending order.
            uint[] steps = new uint[infos.Count];
            for (int i = 0; i < infos.Count; i++)
            {
                steps[i] = infos[i].m_Vo.value;
                int state = states[i];
                infos[i].SetObjType(state);
                if (state == 1)
                {
                    // Copied into locals declared inside the loop, so each click handler keeps its
                    // own reward type and code.
                    byte rewType = (byte) RewType;
                    ushort rewCode = (ushort) rewards[i].value;
                    this.SetRewardEffect(infos[i].m_ItemContainer, true);
                    infos[i].m_ItemContainer.isShowTipsForLongPress = false;
                    // Clicking a claimable row sends the claim with the reward value as its code,
                    // and long-press tips are turned off for that row.
                    infos[i].m_ItemContainer.onClick = o => Singleton<GemRefineMode>.Instance.SendGetReward(rewType, rewCode);
                }
                else
                {
                    // Other states show no effect, restore long-press tips and remove any claim
                    // handler left over from an earlier refresh.
                    this.SetRewardEffect(infos[i].m_ItemContainer, false);
                    infos[i].m_ItemContainer.isShowTipsForLongPress = true;
                    infos[i].m_ItemContainer.onClick = null;
                }
            }
            if (RewType == Com.Game.Module.GemRefine.GemRefineMode.REWARDTYPE.SCORE)
            {
                slider.value = this.GetSBBarRate(steps, (int) Singleton<GemRefineMode>.Instance.m_GemInfo.score, 0);
            }
            else
            {
                slider.value = this.GetSBBarRate(steps, Singleton<GemRefineMode>.Instance.m_GemInfo.gemLvl, 0);
            }
        }

        /// <summary>
        /// While a slide is playing, counts elapsed time and ends the slide once f_PlayTime plus
        /// 0.05 s have passed (0.15 s with the defaults), then refreshes so the board shows the new
        /// levels.
        /// </summary>
        public override void Update()
        {
            if (this.b_IsPlayTween && !this.b_SendMove)
            {
                this.f_PlayCurrTime += Time.deltaTime;
                if (this.f_PlayCurrTime > (this.f_PlayTime + 0.05f))
                {
                    this.f_PlayCurrTime = 0f;
                    this.b_IsPlayTween = false;
                    // Tweens are stopped before the refresh so that the snap back to home
                    // positions is not overwritten by a tween that is still running.
                    this.StopTween();
                    this.SetRewardScore();
                }
            }
        }

        /// <summary>
        /// Shows or hides the highlight effect on a reward item, found as the child named r_effect.
        /// If the effect is missing and should be shown, its asset is loaded asynchronously and
        /// attached in the callback; hiding when no effect is present does nothing.
        /// </summary>
        private void SetRewardEffect(ItemContainer ic, bool showEffect = true)
        {
            if (ic != null)
            {
                GameObject obj2 = NGUITools.FindChild(ic.gameObject, "r_effect");
                if (null != obj2)
                {
                    obj2.SetActive(showEffect);
                }
                else if (showEffect)
                {
                    string url = UrlUtils.GetUIEffectUrl("30054");
                    AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject obj1) {
                        // The view may have closed while loading, and another load may already
                        // have attached an effect, so both are checked again before one is
                        // created.
                        if (this.IsOpened)
                        {
                            GameObject obj = null;
                            obj = NGUITools.FindChild(ic.gameObject, "r_effect");
                            if (null != obj)
                            {
                                obj.SetActive(showEffect);
                            }
                            else if (null != obj1)
                            {
                                obj = UnityEngine.Object.Instantiate(obj1) as GameObject;
                                CommonEffectControler.DoGameObject(obj, url);
                                obj.SetActive(false);
                                // Parented to the item container at its centre at 80% scale; the
                                // r_effect name lets later calls find and toggle it instead of
                                // loading it again.
                                obj.transform.parent = ic.transform;
                                obj.transform.localPosition = Vector3.zero;
                                obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                                obj.transform.localEulerAngles = Vector3.zero;
                                obj.SetActive(true);
                                obj.name = "r_effect";
                            }
                        }
                    }, null, true, true, false);
                }
            }
        }

        /// <summary>
        /// Running state for one line in CalcGameTween.
        /// </summary>
        private class GameCalcTweenData
        {
            /// <summary>
            /// Level of the last placed gem that can still take a merge; 0 means none.
            /// </summary>
            public byte LaLvl;
            public byte CuLvl;
            /// <summary>
            /// Next free slot along the line, in board coordinates.
            /// </summary>
            public int MovePosX;
            public int MovePosY;
        }

        /// <summary>
        /// One board slot: the cloned object, its slide tween and the item container that shows the
        /// gem.
        /// </summary>
        [Hotfix]
        private class GameCell
        {
            public ItemContainer m_ItemContainer;
            public TweenPosition m_Tween;
            private GameObject m_ItemObj;

            public void PlayTween()
            {
                this.m_Tween.Play();
            }

            /// <summary>
            /// Maps the level to an item id through GetGemID and shows that item.
            /// </summary>
            public void SetGem(uint GemLvl)
            {
                GemLvl = Singleton<GemRefineMode>.Instance.GetGemID(GemLvl);
                Singleton<ItemManager>.Instance.InitItem(this.m_ItemContainer, GemLvl, 0);
            }

            public GameObject ItemObj
            {
                get
                {
                    return this.m_ItemObj;
                }
                // Assigning the object binds its tween and the container on the child named gem,
                // adding an ItemContainer there if none exists, and shows the empty icon until a
                // level is set.
                set
                {
                    this.m_ItemObj = value;
                    this.m_Tween = NGUITools.FindInChild<TweenPosition>(this.m_ItemObj, null);
                    this.m_ItemContainer = NGUITools.FindInChild<ItemContainer>(this.m_ItemObj, "gem");
                    if (this.m_ItemContainer == null)
                    {
                        this.m_ItemContainer = NGUITools.FindChild(this.m_ItemObj, "gem").AddComponent<ItemContainer>();
                    }
                    this.m_ItemContainer.initContainer();
                    this.m_ItemContainer.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0, true, 0);
                    this.m_ItemContainer.updateGoodsSprite(true);
                }
            }
        }

        /// <summary>
        /// One reward row: the clone, its label, its item container and the reward it stands for.
        /// </summary>
        [Hotfix]
        private class RefineInfo
        {
            public ItemContainer m_ItemContainer;
            public SysGemRewardVo m_Vo;
            public UILabel lab_Name;
            private GameObject m_ItemObj;

            /// <summary>
            /// State 0 grays the icon and background; every other state shows them in colour.
            /// </summary>
            public void SetObjType(int value)
            {
                if (value == 0)
                {
                    this.m_ItemContainer.spriteIcon.IsGray = true;
                    this.m_ItemContainer.spriteEffectBackground.IsGray = true;
                }
                else if (value == 1)
                {
                    this.m_ItemContainer.spriteIcon.IsGray = false;
                    this.m_ItemContainer.spriteEffectBackground.IsGray = false;
                }
                else
                {
                    this.m_ItemContainer.spriteIcon.IsGray = false;
                    this.m_ItemContainer.spriteEffectBackground.IsGray = false;
                }
            }

            public GameObject ItemObj
            {
                get
                {
                    return this.m_ItemObj;
                }
                // Binds the first label under the object and the gem container, adding the
                // container if it is missing.
                set
                {
                    this.m_ItemObj = value;
                    this.lab_Name = NGUITools.FindInChild<UILabel>(this.m_ItemObj, null);
                    this.m_ItemContainer = NGUITools.FindInChild<ItemContainer>(this.m_ItemObj, "gem");
                    if (this.m_ItemContainer == null)
                    {
                        this.m_ItemContainer = NGUITools.FindChild(this.m_ItemObj, "gem").AddComponent<ItemContainer>();
                    }
                    this.m_ItemContainer.initContainer();
                    this.m_ItemContainer.updateGoodsSprite(true);
                }
            }
        }
    }
}
