/*
 * Runs the equipment refine panel. The player picks an equipped item and sees its stars, success
 * rate, gold and material costs, then sends a refine request or, at each twelfth-star point, a
 * breakthrough request. A click goes through CheckNeedCosts and then the ShowMessage chain, which
 * can open auto-buy prompts for up to three materials. It ends in doRefine, which checks level,
 * gold and materials, may ask before a lit star is lost, and sends the request. Auto mode repeats
 * this: each RefineMode update with code 100 refreshes the view and, through doAutoRefine,
 * schedules the next doRefine half a second later, until a check fails or StopAutoRefine runs.
 */
using System;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.manager;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Tips;
using com.game.module.Mall;
using com.game.module.Alchemy;
using com.game.module.RoleReborn;
using PCustomDataType;
namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
    class RefineView : BaseView<RefineView>
    {
        private UILabel fightpoint;
        private UILabel rate;
        private UILabel gold;
        private List<UISprite> stars = new List<UISprite>();
        public Button refineBtn;
        public Button refineBtn_auto;
        public Button refineBtn_up;
        public Button refineBtn_stop;
        private GameObject showItem;
        private GameObject none;
        /// <summary>
        /// Set together with curEquipPos by selectEquip. updateAll returns early while it is null,
        /// and the other update methods read both directly.
        /// </summary>
        private PGoods curEquip = null;
        private PEquipPos curEquipPos = null;
        /// <summary>
        /// Read once when the view object is built. Every max-level check compares a slot's refine
        /// value against it.
        /// </summary>
        private readonly int maxRefineLv = BaseDataMgr.instance.GetPurifyMaxLv();//最大强化等级
        private UISprite sn;
        private UISprite sl;
        /// <summary>
        /// Warning text and flag produced by doRefine's star scan. They are kept in fields between
        /// calls rather than rebuilt from scratch each time.
        /// </summary>
        private string str = string.Empty;
        private bool isHint = false;

        //自动强化
        private Button btnAutoRefine;
        /// <summary>
        /// Nonzero only while auto refine is running. The timer callback in doAutoRefine stops the
        /// loop when the selected equipment's id no longer matches it.
        /// </summary>
        private uint curAutoRefineEquiptId = 0; //当前自动强化的装备ID
        /// <summary>
        /// Assigned in HandleAfterOpenView from the player's vip value. It is checked before auto
        /// refine starts and again on every auto step.
        /// </summary>
        private bool canUseAutoRefine;          //是否可以使用自动强化
        private bool isDoingAuto = false;       //是否正在进行自动强化
        //密语结晶
        private UIToggle ckbAutoMyjz;           //是否使用密语结晶
        /// <summary>
        /// A pair of template id and count, taken from the purify row's goods_hold for the next
        /// star. When it is empty, updateAll hides the crystal checkbox.
        /// </summary>
        private uint[] myjzItem = null;
        private string myjzItemName = LanguageManager.GetWord("RefineView_1100");
        /// <summary>
        /// Stays -1 until updateMyjzItem first counts the crystals in the bag.
        /// </summary>
        private int ownMyjzCount = -1;        //玩家已有密语结晶数量
        private bool isAutoUseMyjz = false;     //自动强化是否使用密语结晶
        /// <summary>
        /// Set when the crystals run out during auto refine, and doRefine refuses to run while it
        /// is set. Every call to updateMyjzItem clears it, and so does unticking the checkbox.
        /// </summary>
        private bool isStopAutoMyjz = false;    //是否自动强化时停止了使用密语结晶
        /// <summary>
        /// The three material slots that updateItem fills, one slot per needCosts row.
        /// </summary>
        private List<ItemContainer> useItems = new List<ItemContainer>();

        //左侧的物品
        private ItemContainer itemNow;
        /// <summary>
        /// itemNow shows the equipment at its current refine level and itemNext shows it one level
        /// higher. itemProtec shows the crystal cost.
        /// </summary>
        private ItemContainer itemNext;
        private ItemContainer itemProtec;
        private UIToggle autoBuy;
        private UILabel needLvl;
        private UILabel labReborn;      //转生

        private GameObject goldIcon;

        /// <summary>
        /// Each row holds a template id and a required count. It is normally the item cost of the
        /// next star, but updateAll replaces it with breakthrough materials at a breakthrough
        /// point. The click handlers, CheckNeedCosts, updateItem and the ShowMessage chain all read
        /// it.
        /// </summary>
        private uint[][] needCosts = null;

        public RefineView()
        {
        }

        /// <summary>
        /// Looks up every child widget once and wires the click and toggle handlers. This must run
        /// before any update method touches the labels, buttons or item containers.
        /// </summary>
        protected override void Init()
        {
            none = FindChild("none");
            none.SetActive(false);
            FindInChild<UIWidgetContainer>("rule").onClick = (go) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
            goldIcon = FindChild("showItem/gold/0");
            showItem = FindChild("showItem");
            fightpoint = FindInChild<UILabel>("fightpoint");
            rate = FindInChild<UILabel>("showItem/rate");
            gold = FindInChild<UILabel>("showItem/gold");
            autoBuy = FindInChild<UIToggle>("showItem/autoBuy");
            // The auto-buy choice lives in RefineMode, so it is kept across panel openings.
            // doRefine and requestRefine read it from there rather than from the toggle.
            autoBuy.value = Singleton<RefineMode>.Instance.AutoBuyItem;
            autoBuy.onStateChange = (b) =>
            {
                Singleton<RefineMode>.Instance.AutoBuyItem = b;
            };
            // btnAutoRefine and refineBtn_auto both resolve to the same "btn_auto" child.
            // updateAll's max-level branch hides it through btnAutoRefine.
            btnAutoRefine = FindInChild<Button>("btn_auto");
            refineBtn = FindInChild<Button>("btn");
            refineBtn.onClick = (onRefineClick);

            refineBtn_auto = FindInChild<Button>("btn_auto");
            refineBtn_auto.onClick = onRefineAutoClick;
            refineBtn_up = FindInChild<Button>("btn_up");
            refineBtn_up.onClick = (onRefineUpClick);

            refineBtn_stop = FindInChild<Button>("btn_stop");
            refineBtn_stop.onClick = onRefineStopClick;
            
            // Collects twelve star sprites, stars/0 to stars/11, matching twelve stars per stage.
            // updateStars lights them by index.
            for (int i = 0; i < 12; ++i)
            {
                UISprite star = FindInChild<UISprite>("stars/" + i);
                stars.Add(star);
            }
            ckbAutoMyjz = FindInChild<UIToggle>("showItem/automyjz");
            ckbAutoMyjz.onStateChange = (ckbMyjzOnStateChange);
            // Creates three cost slots, the same number of needCosts entries that the ShowMessage
            // chain walks through.
            for (int i = 0; i < 3; i++)
            {
                useItems.Add(FindChild("showItem/useit/" + i).AddMissingComponent<ItemContainer>().initContainer());
            }
            // Tips are switched off on both previews because setEquipTips installs its own click
            // handler, which opens the tips with a chosen refine position.
            itemNow = FindChild("it1").AddMissingComponent<ItemContainer>().initContainer();
            itemNow.setTipsActive(false);
            itemNext = FindChild("it2").AddMissingComponent<ItemContainer>().initContainer();
            itemNext.setTipsActive(false);
            itemProtec = FindChild("showItem/itemProtec").AddMissingComponent<ItemContainer>().initContainer();


            needLvl = FindInChild<UILabel>("showItem/needLvl");
            labReborn = FindInChild<UILabel>("reborn");
        }

        /// <summary>
        /// 自动强化停止按钮  
        /// </summary>
        /// <param name="go"></param>
        private void onRefineStopClick(GameObject go)
        {
            StopAutoRefine();
        }

        /// 提升天赋
        private void onRefineUpClick(GameObject go)
        {
            // In the breakthrough state needCosts holds the breakthrough materials. The first one
            // short in the bag opens the guide for getting it and aborts. The breakthrough request
            // is sent only when all are owned, and gold is not checked here.
            if (needCosts != null)
            {
                foreach (var cost in needCosts)
                {
                    uint templateId = cost[0];
                    uint num = cost[1];
                    int ownCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(templateId);
                    if (ownCount < num)
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(templateId);
                        return;
                    }
                }
            }

            Singleton<RefineControl>.Instance.Request14_46(curEquipPos.pos);
            return;
        }

        /// <summary>
        /// Returns true when there are no costs or when every cost is covered by the bag. On a
        /// shortage it also clears isDoingAuto and resets the buttons, which ends auto mode. The
        /// guide view opens only when asked, as the click handlers do.
        /// </summary>
        private bool CheckNeedCosts(bool IsOpenGoodsGuideToGetView = false)
        {
            if (needCosts != null)
            {
                foreach (var cost in needCosts)
                {
                    uint templateId = cost[0];
                    uint num = cost[1];
                    int ownCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(templateId);

                    if (ownCount < num)
                    {
                        //由于会在前置提示里，点击开启自动洗炼时调用
                        //所以，这里就变更为面板打开后再弹出打开所需材料界面
                        if (IsOpenGoodsGuideToGetView)
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(templateId);
                        }
                        isDoingAuto = false;
                        setButton(false);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 自动强化    
        /// </summary>
        private void onRefineAutoClick(GameObject go)
        {
            // With auto-buy on, the material check is skipped because the ShowMessage chain offers
            // to buy any shortfall. Both branches record the equipment id so doAutoRefine can stop
            // if the selection changes.
            if (autoBuy.value)
            {
                if (!canUseAutoRefine)
                {
                    MessageManager.Show(LanguageManager.GetWord("RefineView_1900"));
                    return;
                }
                isDoingAuto = canUseAutoRefine;
                curAutoRefineEquiptId = curEquip.id;
                ShowMessage();                
            }
            else
            {
                if (CheckNeedCosts(true))
                {
                    if (!canUseAutoRefine)
                    {
                        MessageManager.Show(LanguageManager.GetWord("RefineView_1900"));
                        return;
                    }
                    isDoingAuto = canUseAutoRefine;
                    curAutoRefineEquiptId = curEquip.id;
                    ShowMessage();                    
                }
            }
        }
        
        /// 洗炼
        private void onRefineClick(GameObject go)
        {                        
            // Same gating as the auto click, but no auto state is recorded, so only one refine is
            // sent.
            if (autoBuy.value)
            {
                ShowMessage();
            }
            else
            {
                if (CheckNeedCosts(true))
                {
                    ShowMessage();
                }
            }
            
        }

        /// 执行洗炼
        private bool doRefine()
        {
            //初始化
            IsGuideClose = false;            

            // Each early return below yields false; in auto mode, false makes the timer callback
            // call StopAutoRefine.
            if (curEquip == null)
            {
                return false;
            }

            //判断时候已经达到最大强化等级
            if (curEquipPos.refine >= maxRefineLv)
            {
                MessageManager.Show(LanguageManager.GetWord("RefineView_300"));
                return false;
            }

            //判断金币是否足够
            if (!GoodsConst.isGoldEnough((ulong)Singleton<RefineMode>.Instance.GetCostMoney(curEquipPos.refine + 1u), null))
            {
                // The gold needed is the money cost of the next star, refine + 1, compared against
                // the player's gold.
                return false;
            }

            //判断自动是否停止
            if (isStopAutoMyjz)
            {
                return false;
            }

            //判断是否材料足够
            if (!Singleton<RefineMode>.Instance.AutoBuyItem)
            {
                // Materials are checked only when auto-buy is off. With auto-buy on, the request
                // carries the flag instead.
                if (!CheckNeedCosts())
                {
                    return false;
                }
            }            

            IsGuideClose = true;

            //判断是否提示用户当前的洗炼会掉星（暂时没有洗炼结晶就掉星了）
            for (int j = 0; j < 11; j++)
            {
                // j runs from 0 to 10, comparing star j with star j+1. star02 is lit and star01
                // unlit (see updateStars), so the match is the last lit star, but only while the
                // crystal checkbox is visible. Example: refine 5 lights stars 0 to 4, the match is
                // at j=4, and the message gets the numbers 5, 6 and 4.
                sn = FindInChild<UISprite>("stars/" + j.ToString());
                sl = FindInChild<UISprite>("stars/" + (j + 1).ToString());
                if (ckbAutoMyjz.gameObject.activeInHierarchy)
                {
                    //亮星转灭星
                    if (sl.GetComponent<UISprite>().spriteName == "star01"
                     && sn.GetComponent<UISprite>().spriteName == "star02")
                    {
                        str = LanguageManager.GetWord("RefineView_2000") + "[f60001]"
                            + (j + 1) + "[-]" + LanguageManager.GetWord("RefineView_2100") +
                             "[f60001]" + (j + 2) + "[-]" + LanguageManager.GetWord("RefineView_2200") + "[f60001]"
                           + (j + 0) + "[-]" + LanguageManager.GetWord("RefineView_2300");
                        isHint = true;
                        break;
                    }                                       
                }
                else
                {
                    isHint = false;
                }
            }

            // Without a warning the request goes straight out. Otherwise a confirm dialog sends it
            // on confirm, and cancel stops auto refine. Both paths return true, so auto mode is
            // not stopped while the dialog is waiting.
            if (!isHint)
            {
                requestRefine();
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert2(str, string.Empty, requestRefine, "确定", () => { StopAutoRefine(); }, "取消");
            }
            return true;
        }

        /// 发请求洗炼
        private void requestRefine()
        {
            // Sends the slot position as a byte, the auto-buy flag from RefineMode and the crystal
            // toggle value. The waiting overlay opens only for manual refines; none is opened
            // during auto refine.
            Singleton<RefineControl>.Instance.Request14_3((byte)curEquip.pos, Singleton<RefineMode>.Instance.AutoBuyItem, ckbAutoMyjz.value);
            if(!isDoingAuto)
                Singleton<WaitingView>.Instance.OpenView(true);
        }



        /// <summary>
        /// Each subscription here is paired with an unsubscription of the same delegate in
        /// CancelUpdateHandler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler += selectEquip;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RefineMode>.Instance.dataUpdated += DataUpdated;
        }


        /// <summary>
        /// Removes exactly the four handlers added in RegisterUpdateHandler.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= selectEquip;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RefineMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // A bag change refreshes the material counts and crystal count, and the equipment
            // list's upgrade hints.
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                updateItem();
                Singleton<SimpleEquipList>.Instance.UpdateUpTip();
            }
            else if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
            {
                // A fortune change only affects the gold label and the list hints.
                updateGold();
                Singleton<SimpleEquipList>.Instance.UpdateUpTip();
            }
            else if (sender == Singleton<RefineMode>.Instance
                && code == 100)
            {
                // Code 100 from RefineMode is handled as a refine result. The order matters:
                // updateAll rebuilds needCosts, stars and myjzItem before updateMyjzItem(true) may
                // stop auto mode, and doAutoRefine then reads the refreshed curEquipPos.
                updateAll();
                updateMyjzItem(true);
                Singleton<SimpleEquipList>.Instance.UpdateUpTip();

                //更新自动洗炼状态
                doAutoRefine();

                //判断下是否需要切换装备自动洗炼
                if (curEquipPos != null)
                {
                    // If the current slot cannot take its next step now, ChoiceEquip(false) moves
                    // the selection, usually to a slot whose tip is flagged.
                    if (!AutoCheckEquipRefine(curEquipPos))
                    {
                        ChoiceEquip(false);
                    }
                }
            }            
        }

        /// <summary>
        /// 自动检测装备洗炼    
        /// </summary>
        private bool AutoCheckEquipRefine(PEquipPos equipPos)
        {
            // Reports whether a slot could take its next step right now. At a breakthrough point
            // it checks the player level against the next star's row, gold against goods_tu[0][1]
            // of the current row, and the remaining goods_tu entries as items. Otherwise it needs
            // the next star's item cost row and enough gold, and checks items only when auto-buy
            // is off.
            uint nowStar = equipPos.refine + 1u;
            if (equipPos.refine < maxRefineLv)
            {
                // Example: refine 24 with refineGrade 1 gives 24 % 12 == 0 and 12 < 24, so the
                // breakthrough branch is taken.
                if (equipPos.refine % 12 == 0 && equipPos.refineGrade * 12 < equipPos.refine)
                {
                    SysPurify sys = BaseDataMgr.instance.GetSysPurifyVoByStar(nowStar);
                    if (MeVo.instance.Level < sys.level)
                    {
                        return false;
                    }
                    SysPurify sys2 = BaseDataMgr.instance.GetSysPurifyVoByStar(equipPos.refine);
                    uint needSliverNum = sys2.goods_tu[0][1];
                    ulong ownCoinNum = MeVo.instance.gold;
                    if (ownCoinNum < needSliverNum)
                    {
                        return false;
                    }
                    for (int i = 1; i < sys2.goods_tu.Length; i++)
                    {
                        int bagCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sys2.goods_tu[i][0]);
                        if (bagCount < sys2.goods_tu[i][1])
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    uint[][] cost = Singleton<RefineMode>.Instance.GetItemCost(nowStar);
                    if (cost == null)
                    {
                        return false;
                    }
                    ulong selfGoldCount = (ulong)Singleton<RefineMode>.Instance.GetCostMoney(nowStar);
                    ulong goldCount = MeVo.instance.gold;
                    if (goldCount < selfGoldCount)
                    {
                        return false;
                    }
                    if (!autoBuy.value)
                    {
                        foreach (uint[] item in cost)
                        {
                            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(item[0]);
                            if (count < item[1])
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        ///选择装备
        void selectEquip(PEquipPos equipPos, PGoods pGoods)
        {
            // A null goods value is ignored and the previous selection is kept. updateAll runs
            // before updateMyjzItem because it sets the myjzItem that updateMyjzItem reads.
            if (pGoods == null)
            {
                return;
            }

            curEquip = pGoods;
            curEquipPos = equipPos;
            updateAll();
            updateMyjzItem();
        }



        /// 设置按钮状态
        private void setButton(bool canUp)
        {
            // Example: canUp false and isDoingAuto true leave only the stop button visible; canUp
            // true shows only the upgrade button.
            refineBtn_up.SetActive(canUp);
            refineBtn.SetActive(!canUp && !isDoingAuto);
            refineBtn_auto.SetActive(!canUp && !isDoingAuto);
            refineBtn_stop.SetActive(!canUp && isDoingAuto);
        }

        //初始化更新界面
        public void updateAll()
        {
            if (curEquip == null)
            {
                return;
            }

            //材料类型
            needCosts = Singleton<RefineMode>.Instance.GetItemCost(curEquipPos.refine + 1u);

            // Prepares the name and colour of the equipment; the values are not used further in
            // this method.
            string name;
            Color color;
            var sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(curEquip.goodsId);

            GoodsConst.GetNameColor(curEquip.goodsId, out name, out color);

            uint nowRefine = curEquipPos.refine;

            updateStars(curEquipPos);

            // Purify row for the next star. It supplies the crystal item and, in the breakthrough
            // branch, the level requirement.
            var sys = BaseDataMgr.instance.GetSysPurifyVoByStar(curEquipPos.refine + 1);
            if (sys != null)
            {
                myjzItem = sys.goods_hold;
                if (myjzItem.Length > 0)
                {
                    myjzItemName = BaseDataMgr.instance.getGoodsVo(myjzItem[0]).name;
                }
            }
            //显示转生
            labReborn.text = curEquipPos.refineGrade == 0 ? null : string.Format(LanguageManager.GetWord("RefineView_2400"), curEquipPos.refineGrade);
            //显示密语结晶
            ckbAutoMyjz.SetActive(myjzItem != null && myjzItem.Length > 0);

            // needLvl is hidden by default and shown again only in the breakthrough branch.
            NGUITools.SetActive(needLvl, false);

            TweenPosition tp = refineBtn.GetComponent<TweenPosition>();
            // Example: refine 12 with grade 0 (0 < 12) is a breakthrough point. After the
            // breakthrough, grade 1 makes 12 < 12 false and normal refining resumes. Refine 0 with
            // grade 0 is not a breakthrough point.
            if (nowRefine < maxRefineLv)
            {
                //判断达到下一和灵精阶段
                if ((nowRefine) % 12 == 0 && curEquipPos.refineGrade * 12 < nowRefine)
                {
                    NGUITools.SetActive(needLvl, true);
                    setButton(true);
                    // Auto-buy is forced off and hidden for the breakthrough, and the rate label
                    // is hidden.
                    autoBuy.value = false;
                    autoBuy.SetActive(false);
                    NGUITools.SetActive(rate, false);
                    needLvl.text = string.Format(LanguageManager.GetWord("RefineView_2500"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv(sys.level));
                    if (MeVo.instance.Level >= sys.level)
                    {
                        refineBtn_up.isEnabled = true;
                    }
                    else
                    {
                        refineBtn_up.isEnabled = false;
                    }

                    SysPurify nsys = BaseDataMgr.instance.GetSysPurifyVoByStar(curEquipPos.refine);
                    // Rebuilds needCosts from the current row's goods_tu, skipping entry 0, which
                    // updateGold reads as the gold amount. Example: three rows, the first with
                    // amount 5000, become a two-row needCosts holding the last two.
                    needCosts = new uint[nsys.goods_tu.Length - 1][];
                    for (int i = 1; i < nsys.goods_tu.Length; i++)
                    {
                        needCosts[i - 1] = nsys.goods_tu[i];
                    }
                }
                else
                {
                    setButton(false);
                    autoBuy.SetActive(true);
                    NGUITools.SetActive(rate, true);
                    // The success rate of the next star is divided by 100 and then passed through
                    // GetfloatMinValue before display.
                    float value = Singleton<RefineMode>.Instance.GetRate(nowRefine + 1) / 100;

                    value = Singleton<CommonMode>.Instance.GetfloatMinValue(value);

                    string addValue = string.Empty;
                    // A slot-specific bonus is appended in green after its value is divided by
                    // 100. Example: 250 shows "+2.5%".
                    if (Singleton<RefineMode>.Instance.ListAddRate != null)
                    {
                        var addValueVoObject = Singleton<RefineMode>.Instance.ListAddRate.Find((o) => { return o.key == curEquipPos.pos; });
                        if (addValueVoObject != null)
                        {
                            var num = addValueVoObject.val;
                            if (num != 0u)
                            {
                                addValue = ColorUtils.GetColorText("[09C600]", "+" + num / 100f + "%");
                            }
                        }
                    }

                    rate.text = value + "%" + addValue;
                    refineBtn.label.text = LanguageManager.GetWord("RefineView_2600");
                    refineBtn.isEnabled = true;
                    // Moves the refine button back to its tween start point, in world space.
                    refineBtn.transform.position = gameObject.transform.TransformPoint(tp.from);
                }
                none.SetActive(false);
                showItem.SetActive(true);
                NGUITools.SetActive(fightpoint, true);
            }
            else
            {
                //判断装备洗炼等级已到最大
                none.SetActive(true);
                // At max level the cost area, refine buttons, rate and fight-point delta are all
                // hidden and the "none" panel is shown.
                setButton(false);
                showItem.SetActive(false);
                refineBtn.SetActive(false);
                btnAutoRefine.SetActive(false);
                NGUITools.SetActive(rate, false);
                NGUITools.SetActive(fightpoint, false);
            }
            // Runs in every branch, so costs, gold and previews always follow the new curEquipPos.
            updateItem();
            updateGold();
            updateEquip();
        }




        ///更新装备
        private void updateEquip()
        {
            // Both previews show the same goods; only the refine position passed to setEquipTips
            // differs.
            itemNow.GoodsInfo = curEquip;
            itemNow.SetElement(curEquip.equip[0].elemType);
            itemNow.updateGoodsSprite(false);
            itemNext.GoodsInfo = curEquip;
            itemNext.SetElement(curEquip.equip[0].elemType);
            itemNext.updateGoodsSprite(false);
            uint refine = curEquipPos.refine;
            // Works on a DeepCopy so that raising refine for the preview leaves curEquipPos
            // unchanged.
            PEquipPos newEquipPos = curEquipPos.DeepCopy();

            TweenPosition tpp = itemNow.GetComponent<TweenPosition>();


            // Below max level the copy is raised by one and itemNext is shown. At max level there
            // is no next preview and itemNow moves to its tween end point.
            if (refine < maxRefineLv)
            {
                newEquipPos.refine++;
                itemNext.SetActive(true);

                itemNow.transform.localPosition = tpp.from;
            }
            else
            {
                itemNext.SetActive(false);

                itemNow.transform.localPosition = tpp.to;
            }
            setEquipTips(itemNow, curEquipPos);
            setEquipTips(itemNext, newEquipPos);
            // Shows the fight-point gain as next minus current. At max level the copy is not
            // raised, so the difference is 0.
            fightpoint.text = LanguageManager.GetWord("RefineView_2700") + (GoodsConst.CalcEquipFightPoint(curEquip, newEquipPos, MeVo.instance.Level)
                - GoodsConst.CalcEquipFightPoint(curEquip, curEquipPos, MeVo.instance.Level));
        }

        //更新装备显示
        private void setEquipTips(ItemContainer it, PEquipPos equipPos)
        {
            // Hides the strengthen marker and shows the refine number of the given position.
            NGUITools.FindChild(it.gameObject, "stren").SetActive(false);

            NGUITools.FindInChild<UILabel>(it.gameObject, "refine").text = " " + equipPos.refine;

            // The closure captures equipPos, so clicking itemNext opens tips computed for the
            // refine level one higher.
            it.onClick = (o) =>
            {
                Singleton<EquiptTipsView>.Instance.OpenViewByVo(
                    curEquip,
                    EquiptTipsState.NoBtns,
                    PopupRule.A_AutoRule,
                    it.gameObject,
                    MeVo.instance.Id,
                    false,
                    equipPos);
            };
        }

        /// <summary>
        /// temp is the number of lit stars. Example: refine 13 lights 1 star. Refine 12 with grade
        /// 0 is treated as 12 and lights all twelve. Refine 12 with grade 1 lights none.
        /// </summary>
        private void updateStars(PEquipPos _equipPos)
        {
            var temp = _equipPos.refine % 12;
            if (temp == 0 && _equipPos.refineGrade * 12 < _equipPos.refine)
            {
                temp = 12;
            }
            for (int i = 0; i < stars.Count; i++)
            {
                if (temp <= (i))
                {
                    stars[i].spriteName = "star01";
                }
                else
                {
                    stars[i].spriteName = "star02";
                }
            }
        }

        //更新消耗
        private void updateItem()
        {
            // Slots beyond the length of needCosts are hidden. The protect item is filled once
            // even though the check sits inside the loop, and updateGold runs at the end.
            bool bProtectSet = false;
            for (int i = 0; i < 3; i++)
            {
                //判断结晶时候激活，如果没有激活就隐藏
                if (!ckbAutoMyjz.gameObject.activeSelf)
                {
                    // The protect slot follows the crystal checkbox's own active state: it is
                    // hidden when that checkbox is inactive.
                    itemProtec.gameObject.SetActive(false);
                }

                ItemContainer ic = useItems[i];
                if (needCosts != null && needCosts.Length > i)
                {
                    UpdateOneItem(ic, needCosts[i]);
                }
                else
                {
                    ic.gameObject.SetActive(false);
                }

                //只处理一次
                if (myjzItem != null && myjzItem.Length > 0 && (!bProtectSet))
                {
                    bProtectSet = true;
                    UpdateProtecItem(itemProtec, myjzItem);
                }
            }
            updateGold();
        }

        private void UpdateProtecItem(ItemContainer ic, uint[] cost)
        {
            ic.gameObject.SetActive(true);
            ic.setGoods(cost[0]);
            ic.updateGoodsSprite(true);
            uint need = cost[1];
            int own = Singleton<GoodsMode>.Instance.getGoodsCountInBag(cost[0]);
            // Shows "own/need", red when short. Example: owning 2 of 3 gives a red "2/3".
            ic.labelNumber.text = ColorUtils.GetColorText(need > own ? "[FF0001]" : "[FFFFFF]", own + "/" + need);
        }

        private void UpdateOneItem(ItemContainer ic, uint[] cost)
        {
            ic.gameObject.SetActive(true);
            ic.setGoods(cost[0]);
            ic.updateGoodsSprite(true);
            uint need = cost[1];
            int own = Singleton<GoodsMode>.Instance.getGoodsCountInBag(cost[0]);
            // Same display as UpdateProtecItem, used for the material slots.
            ic.labelNumber.text = ColorUtils.GetColorText(need > own ? "[FF0001]" : "[FFFFFF]", own + "/" + need);
        }

        //更新密语结晶
        private void updateMyjzItem(bool autoUpdate = false)
        {
            //判断下是否已经停止状态，如果是重新复位
            isStopAutoMyjz = false;

            // When called after a refine result, it acts only if the crystal checkbox is ticked; a
            // manual selection always runs the check.
            if (autoUpdate && !ckbAutoMyjz.value)
            {
                return;
            }
            // At least one crystal must be in the bag for it to be used.
            if (ckbAutoMyjz.value && myjzItem != null && myjzItem.Length > 0)
            {
                ownMyjzCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myjzItem[0]);
                isAutoUseMyjz = ownMyjzCount >= 1 ? true : false;

                // During auto refine, running out shows a message, unticks the box, sets the stop
                // flag and stops the loop. Outside auto refine, it only warns and unticks.
                if (!isAutoUseMyjz && isDoingAuto)
                {
                    MessageManager.Show(myjzItemName + LanguageManager.GetWord("RefineView_1400"));
                    ckbAutoMyjz.value = false;
                    isStopAutoMyjz = true;
                    StopAutoRefine();
                }
                else if (!isAutoUseMyjz)
                {
                    MessageManager.Show(myjzItemName + LanguageManager.GetWord("RefineView_1500"));
                    ckbAutoMyjz.value = false;
                }
            }
        }

        //切换Toggle事件
        private void ckbMyjzOnStateChange(bool state)
        {
            // Ticking the box is checked against the bag. With no crystal item defined for the
            // next star, ticking is accepted. Unticking clears both crystal flags.
            if (state)
            {
                if (myjzItem != null && myjzItem.Length > 0)
                {
                    int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myjzItem[0]);
                    if (count >= 1)
                    {
                        isAutoUseMyjz = true;
                    }
                    else
                    {
                        MessageManager.Show(myjzItemName + LanguageManager.GetWord("RefineView_1600"));
                        ckbAutoMyjz.value = false;
                    }
                }
                else
                {
                    isAutoUseMyjz = true;
                }
            }
            else
            {
                isAutoUseMyjz = false;
                isStopAutoMyjz = false;
            }
        }

        public override void Clear()
        {
            // Empties the star list so that a later Init starts from zero rather than appending
            // another twelve.
            stars.Clear();
            base.Clear();
        }

        //更新金币
        private void updateGold()
        {
            // Normally the money cost of the next star. At a breakthrough point it is
            // goods_tu[0][1] of the current row, and an empty row blanks the label.
            uint curRefine = curEquipPos.refine;
            ulong costGold = (ulong)Singleton<RefineMode>.Instance.GetCostMoney(curRefine + 1);

            if ((curRefine % 12 == 0) && curEquipPos.refineGrade * 12 < curRefine)
            {
                SysPurify sys = BaseDataMgr.instance.GetSysPurifyVoByStar(curRefine);
                if (sys.goods_tu.Length == 0)
                {
                    gold.text = string.Empty;
                    return;
                }
                else
                {
                    costGold = sys.goods_tu[0][1];
                }
            }
            // Amounts of at least 1,000,000 are shown divided by 10000 (integer division) with a
            // suffix word. Example: 2,500,000 shows 250. The text is red when the cost exceeds the
            // player's gold.
            if (costGold >= 1000000)
            {
                gold.text = ColorUtils.GetColorText(costGold > MeVo.instance.gold ? "[FF0001]" : "[FFFFFF]", (costGold / 10000).ToString() + LanguageManager.GetWord("RefineView_2800"));
            }
            else
            {
                gold.text = ColorUtils.GetColorText(costGold > MeVo.instance.gold ? "[FF0001]" : "[FFFFFF]", costGold.ToString());
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// 当前面板的ID 
        /// </summary>
        public override int panelID
        {
            // The same id is passed to RulesView when the rule button is clicked.
            get { return 124; }
        }
        
        protected override void HandleAfterOpenView()
        {
            // The gold icon container is set up on each opening.
            ItemContainer goldIconInstance = goldIcon.AddMissingComponent<ItemContainer>();
            goldIconInstance.initContainer();
            goldIconInstance.setGoods(900003, 0, true);
            goldIconInstance.updateGoodsSprite(true);

            // Auto refine and crystal state are reset on every opening, so nothing carries over
            // from a previous session.
            curAutoRefineEquiptId = 0;
            canUseAutoRefine = MeVo.instance.vip >= 0;
            
            ckbAutoMyjz.value = false;
            ownMyjzCount = -1;

            // Defaults to equipment slot 1. If that is missing, it takes the lowest position after
            // sorting the role's slot list.
            curEquipPos = Singleton<RoleMode>.Instance.GetEquipPos(1);
            List<PEquipPos> listEquipPos = Singleton<RoleMode>.Instance.equipPos;
            //排序
            listEquipPos.Sort((p1, p2) => { return p1.pos.CompareTo(p2.pos); });
            // ChoiceEquip then reads curEquipPos.pos.
            if (curEquipPos == null && listEquipPos.Count > 0)
            {                
                curEquipPos = listEquipPos[0];
            }
            ChoiceEquip();
            Singleton<SimpleEquipList>.Instance.UpdateUpTip();
        }

        private void ChoiceEquip(bool isInit = true)
        {
            // Candidates are the pieces of equipment set 0 in positions 1 to 10, sorted by
            // position.
            List<PGoods> list = Singleton<RoleMode>.Instance.GetCurEquipSetList(0).FindAll((o) =>
            {
                return o.pos >= 1 && o.pos <= 10;
            });
            list.Sort((p1, p2) => { return p1.pos.CompareTo(p2.pos); });

            // Defaults to the piece at curEquipPos, but the first piece in position order whose
            // tip check passes overrides it. Example: current slot 5 with slot 3 flagged selects
            // slot 3.
            PGoods pGood = list.Find((o) =>
            {
                return o.pos == curEquipPos.pos;
            });
            // Each candidate's slot is taken from RoleMode. The first one that passes
            // CheckEquiptRefineShowTip replaces both pGood and curEquipPos.
            foreach (PGoods goods in list)
            {
                PEquipPos tempPos = Singleton<RoleMode>.Instance.GetEquipPos(goods.pos);
                if (Singleton<AlchemyMode>.Instance.CheckEquiptRefineShowTip(tempPos))
                {
                    pGood = goods;
                    curEquipPos = tempPos;
                    break;
                }                
            }
            // Syncs the equipment list's current and previous selection to the chosen slot.
            Singleton<SimpleEquipList>.Instance.curSelectPos = curEquipPos.pos;
            Singleton<SimpleEquipList>.Instance.preSelectPos = curEquipPos.pos;
            // UpdateCurSelectPos runs only when called after a refine result (isInit false), not
            // when the panel opens.
            if (!isInit)
            {
                Singleton<SimpleEquipList>.Instance.UpdateCurSelectPos();
            }
            selectEquip(curEquipPos, pGood);            
        }

        protected override void HandleBeforeCloseView()
        {
            // Closes the equipment list only when it is attached under this panel.
            if (Singleton<SimpleEquipList>.Instance.IsOpened && Singleton<SimpleEquipList>.Instance.GetParentPanel().transform == gameObject.transform)
            {
                Singleton<SimpleEquipList>.Instance.CloseView();
            }
            // Clearing isDoingAuto makes any pending timer callback return without acting.
            isDoingAuto = false;
            curAutoRefineEquiptId = 0;
        }


        /// <summary>
        /// 执行自动洗炼      
        /// </summary>
        private void doAutoRefine()
        {
            // Does nothing unless auto mode is on.
            if (!isDoingAuto)
            {
                return;
            }

            //装备已改变或者强化等级超过最大强化等级
            if (!canUseAutoRefine || curAutoRefineEquiptId == 0 || curEquipPos.refine >= maxRefineLv)
            {
                // Stops on a lost permission, a cleared equipment id or max level.
                StopAutoRefine();
                return;
            }

            //到了突破的点了，停止洗炼          
            uint curRefine = curEquipPos.refine;
            // A breakthrough point also ends the loop, since it needs the separate upgrade
            // request.
            if ((curRefine % 12 == 0) && curEquipPos.refineGrade * 12 < curRefine)
            {
                StopAutoRefine();
                return;
            }

            // Waits half a second, then re-checks, because the view may have closed or auto mode
            // may have stopped in the meantime.
            vp_Timer.In(0.5f, delegate()
            {
                if (gameObject == null || !IsOpened || !isDoingAuto)
                {
                    return;
                }                
                // A changed selection stops the loop. Otherwise doRefine is called directly,
                // without the ShowMessage auto-buy prompts, and a false result stops the loop.
                if (curEquip.id != curAutoRefineEquiptId)
                {
                    StopAutoRefine();
                }
                else
                {
                    if (!doRefine())
                    {
                        StopAutoRefine();
                    }
                }
            }
            );
        }

        //更新自动洗炼状态
        public void StopAutoRefine()
        {
            // Does nothing when the panel is closed or auto refine is not running.
            if (gameObject == null || !IsOpened)
            {
                return;
            }

            // updateAll is needed so setButton restores the refine and auto buttons in place of
            // the stop button.
            if (isDoingAuto)
            {
                isStopAutoMyjz = false;
                isDoingAuto = false;
                curAutoRefineEquiptId = 0;
                updateAll();
            }
        }

        //显示二次操作确认信息
        private void ShowMessage()
        {
            // The first step of the chain checks needCosts[0]. With auto-buy on and the required
            // count at least the bag count, it opens the auto-buy view and continues to
            // ShowMessage2 from its callback. Otherwise it continues at ShowMessage3.
            if ((Int64)needCosts[0][1] >= Singleton<GoodsMode>.Instance.getGoodsCountInBag(needCosts[0][0])
                   && autoBuy.value)
            {
                Singleton<MallMode>.Instance.ShowAutoBuyView(needCosts[0][0], needCosts[0][0].ToString(), true, delegate()
                {
                    ShowMessage2();
                });
            }
            else
            {
                ShowMessage3();
            }
        }

        private void ShowMessage2()
        {
            // With fewer than two entries the chain ends here in doRefine. Example: a single
            // material, none owned, auto-buy on: after the buy view closes, this call runs
            // doRefine.
            if (needCosts.Length < 2)
            {
                doRefine();
                return;
            }
            // Same test as ShowMessage for the second entry. Either way the chain continues at
            // ShowMessage3.
            if ((Int64)needCosts[1][1] >= Singleton<GoodsMode>.Instance.getGoodsCountInBag(needCosts[1][0])
                && autoBuy.value)
            {
                Singleton<MallMode>.Instance.ShowAutoBuyView(needCosts[1][0], needCosts[1][0].ToString(), true, delegate()
                {
                    ShowMessage3();
                });
            }
            else
            {
                ShowMessage3();
            }
        }

        private void ShowMessage3()
        {
            // With fewer than three entries, doRefine runs at once. Otherwise the third entry may
            // open the auto-buy view first, and doRefine runs from its callback.
            if (needCosts.Length < 3)
            {
                doRefine();
                return;
            }
            // The last step: doRefine runs after the optional purchase, or at once when no
            // purchase is needed.
            if ((Int64)needCosts[2][1] >= Singleton<GoodsMode>.Instance.getGoodsCountInBag(needCosts[2][0])
                && autoBuy.value)
            {
                Singleton<MallMode>.Instance.ShowAutoBuyView(needCosts[2][0], needCosts[2][0].ToString(), true, delegate()
                {
                    doRefine();
                });
            }
            else
            {
                doRefine();
            }
        }
    }
}
