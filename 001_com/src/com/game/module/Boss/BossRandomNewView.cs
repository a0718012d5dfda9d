/*
 * Runs a two-pane NGUI panel for random bosses, with all data coming from the BossRandomMode
 * singleton. The left pane lists bosses, one button per entry. The right pane switches on the boss
 * state: state 1 shows a betting layout with five boss slots and a multiplier picker, and other
 * states show the boss model, an HP bar, a countdown and an enter button. Opening the view hides
 * it behind the waiting view and builds the left list. The panel only appears again when a
 * RIGHT_INFO_RESP update arrives through DataUpdated and SetRightUIData runs.
 * currentRandomBossInfo and rightInfo are copied from the mode, and the multiplier (guessNum) is
 * written back to it.
 */
using com.game.Public.Confirm;
using Com.Game.Module.SummonBoss;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.module.SummonBoss;
using com.game.vo;
using com.u3d.bases.display;
using com.game.Public.Message;
using com.game.module.map;
using com.u3d.bases.display.character;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System;
using com.game.utils;
using com.game.module.Experience;
using com.game.consts;
using com.game.module.effect;
using UnityEngine;
using com.u3d.bases.controller;

/// <summary>
///
/// 随机BOSS
/// 
///  - 
/// </summary>
namespace Com.Game.Module.Boss
{
    public class BossRandomNewView : BaseView<BossRandomNewView>
    {
        private GameObject leftobj;
        private GameObject btnlistobj;
        private GameObject bossobj;
        private GameObject guessobj;
        private GameObject isGuessOk;
        private GameObject leftItem;
        private GameObject reward_winItem;//奖励1
        private GameObject reward_failItem;//奖励2
        private GameObject reward_winObj;
        private GameObject reward_failObj;
        private GameObject winEffect;
        private GameObject failEffect;
        /// <summary>
        /// Item slots created in Init on the win and fail reward objects; updateItemInfo refills
        /// them with goods from rightInfo.
        /// </summary>
        private ItemContainer winItem;
        private ItemContainer failItem;
        private UILabel lbl_wintxt;
        private UILabel lbl_failtxt;
        private UILabel lbl_rewardWin;
        private UILabel lbl_rewardFail;
        private UILabel lbl_winDesc;
        private UILabel lbl_failDesc;
        private GameObject guessingObj;
        private GameObject guessendObj;
        private GameObject rightTxtObj;
        private GameObject rightTitleObj;

        UIGrid leftGrid;
        TweenPlay tplay;
        /// <summary>
        /// Never set in the shown code, so it stays false.
        /// </summary>
        bool isTweenShow = false;

        Button btn_back;
        Button btn_next;
        Button btn_guessNum;
        Button btn_buy;
        Button btn_GetFail;
        Button btn_GetWin;

        UILabel lbl_guessNum;
        UILabel lbl_money;




        /// <summary>
        /// Four slots are allocated, but nothing in the shown code fills or reads this array.
        /// </summary>
        Button[] btnlist = new Button[4];

        Button btn_into;
        Button btn_history;

        UILabel lbl_bossState;
        UISlider hp_progress;
        UILabel bossName;
        UILabel progress_value;



        private GameObject bossPoint1;
        private GameObject bossPoint2;
        private GameObject bossPoint3;
        private GameObject bossPoint4;
        private GameObject bossPoint5;


        private GameObject bossItem;

        /// <summary>
        /// The five slot objects under right/guessinfo; each gets a clone of bossItem in Init, and
        /// SetBossGuessData finds those clones by name.
        /// </summary>
        private GameObject[] bossPoints;

        /// <summary>
        /// Left list buttons in the order of list_ranBoss; UpdateLeftItemData indexes into it by
        /// boss id minus one.
        /// </summary>
        private GameObject[] leftItems;

        private UILabel rightTopTxt;
        private GameObject reward;

        /// <summary>
        /// Entry for the selected boss; its bossState, betRate, rewardState, betBoss and
        /// restEnterTimes drive every branch on the right pane.
        /// </summary>
        public PCustomDataType.PRandomBoss currentRandomBossInfo;
        public List<PCustomDataType.PRandomBoss> list_ranBoss;
        public Com.Game.Module.SummonBoss.RightInfo rightInfo;
        private UILabel lab_vip;
        /// <summary>
        /// The boss model shown in the status layout; it is disposed before a new one is loaded and
        /// when the view is destroyed.
        /// </summary>
        private MonsterDisplay MonModel;
        private GameObject modelBg;


        public override int panelID { get { return 74; } }
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override bool isDestroy { get { return false; } }


        /// <summary>
        /// Caches every widget by its hierarchy path, so renaming a node in the prefab breaks the
        /// lookup here. It wires the buttons and builds the reward containers and the five bet
        /// slots. The reward buttons are bound later in UpdateRewardState, because their handlers
        /// depend on the reward state.
        /// </summary>
        protected override void Init()
        {
            leftobj = FindChild("left/ScrolView/grid");

            leftItem = FindChild("left/ScrolView/grid/btnItem");
            leftGrid = FindInChild<UIGrid>("left/ScrolView/grid");



            lab_vip = FindInChild<UILabel>("right/bottom/Vip");
            lab_vip.text = LanguageManager.GetWord("BossRandomNewView_100");
            guessingObj = FindChild("right/bottom/guessing");
            btn_guessNum = FindInChild<Button>("right/bottom/guessing/guessNum/btn_multiple");
            lbl_guessNum = FindInChild<UILabel>("right/bottom/guessing/guessNum/btn_multiple/label");
            lbl_money = FindInChild<UILabel>("right/bottom/guessing/lblxiaohao/num");


            tplay = FindInChild<TweenPlay>("right/bottom/guessing/guessNum/btn_multiple");

            btn_buy = FindInChild<Button>("right/bottom/guessing/btn_buy");
            // Uses assignment rather than +=, so it replaces any handler already on the button;
            // the arrow buttons below add to theirs instead.
            btn_buy.onClick = GuessingBuy;

            btn_back = FindInChild<Button>("right/bottom/guessing/guessNum/btn_left");
            btn_back.onClick += SetGuessBackNum;
            btn_next = FindInChild<Button>("right/bottom/guessing/guessNum/btn_right");
            btn_next.onClick += SetGuessNextNum;


            guessendObj = FindChild("right/bottom/guessend");
            btn_into = FindInChild<Button>("right/bottom/guessend/btn_into");
            btn_into.onClick = IntoBossMap;
            lbl_bossState = FindInChild<UILabel>("right/bottom/guessend/boss_state");

            btn_history = FindInChild<Button>("right/bottom/guessend/btn_history");
            btn_history.onClick = openHistoryView;

            lbl_wintxt = FindInChild<UILabel>("right/reward/lbl_wintxt");
            reward_winItem = FindChild("right/reward/lbl_wintxt/reward_win");
            // AddMissingComponent reuses an ItemContainer if the node already has one, so Init can
            // run on a reused prefab without stacking components.
            winItem = reward_winItem.AddMissingComponent<ItemContainer>();
            winItem.initContainer();


            lbl_winDesc = FindInChild<UILabel>("right/reward/lbl_wintxt/reward_desc");
            // The win item node doubles as the claim button; its onClick stays null until
            // UpdateRewardState binds it.
            btn_GetWin = FindInChild<Button>("right/reward/lbl_wintxt/reward_win");

            reward_winObj = FindChild("right/reward/lbl_wintxt/rewardimg");
            lbl_rewardWin = FindInChild<UILabel>("right/reward/lbl_wintxt/rewardimg/Label");
            winEffect = FindChild("right/reward/lbl_wintxt/reward_win/effect");

            lbl_failtxt = FindInChild<UILabel>("right/reward/lbl_failtxt");
            reward_failItem = FindChild("right/reward/lbl_failtxt/reward_fail");
            failItem = reward_failItem.AddMissingComponent<ItemContainer>();
            failItem.initContainer();

            lbl_failDesc = FindInChild<UILabel>("right/reward/lbl_failtxt/reward_desc");
            btn_GetFail = FindInChild<Button>("right/reward/lbl_failtxt/reward_fail");

            reward_failObj = FindChild("right/reward/lbl_failtxt/rewardimg");
            lbl_rewardFail = FindInChild<UILabel>("right/reward/lbl_failtxt/rewardimg/Label");
            failEffect = FindChild("right/reward/lbl_failtxt/reward_fail/effect");

            bossobj = FindChild("right/bossinfo");
            modelBg = FindChild("right/bossinfo/juesebg");

            hp_progress = FindInChild<UISlider>("right/bossinfo/hp_progress");
            progress_value = FindInChild<UILabel>("right/bossinfo/hp_progress/progress_value");
            bossName = FindInChild<UILabel>("right/bossinfo/bossname");

            isGuessOk = FindChild("right/bossinfo/isOKsprite");


            //guess info
            guessobj = FindChild("right/guessinfo");

            bossPoint1 = FindChild("right/guessinfo/1");
            bossPoint2 = FindChild("right/guessinfo/2");
            bossPoint3 = FindChild("right/guessinfo/3");
            bossPoint4 = FindChild("right/guessinfo/4");
            bossPoint5 = FindChild("right/guessinfo/5");
            bossItem = FindChild("right/guessinfo/bossItem");



            bossPoints = new GameObject[] { bossPoint1, bossPoint2, bossPoint3, bossPoint4, bossPoint5 };

            for (int i = 0; i < bossPoints.Length; i++)
            {
                // NGUITools.AddChild instantiates the template, so each copy is named
                // "bossItem(Clone)"; SetBossGuessData depends on that exact name.
                GameObject obj = NGUITools.AddChild(bossPoints[i], bossItem);
                obj.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }

            // The template is hidden only after cloning; clones made from an inactive template
            // would start inactive too.
            bossItem.SetActive(false);

            rightTxtObj = FindChild("right/top/bosstitle");
            rightTopTxt = FindInChild<UILabel>("right/top/bosstitle");
            rightTitleObj = FindChild("right/top/right_title");
            reward = FindChild("right/reward");


        }

        /// <summary>
        /// Hides the panel and shows the waiting view until the right-side data arrives, then
        /// builds the left list from data the mode already holds. SetRightUIData reverses both
        /// steps once RIGHT_INFO_RESP is received.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            gameObject.SetActive(false);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
            UpdateRandomBossInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            // On close, turns on the left toggle whose node name matches the selected boss id, so
            // the list shows that boss when the view is reused. The id goes through
            // Convert.ToUInt16, which throws if the value is outside 0–65535.
            if (leftobj != null && Singleton<BossRandomMode>.Instance.List_RandomBossInfo != null)
            {
                UIToggle uitoggle = NGUITools.FindInChild<UIToggle>(leftobj, Convert.ToUInt16(Singleton<BossRandomMode>.Instance.SelectedBossId()).ToString());
                if (uitoggle != null)
                {
                    uitoggle.value = true;
                }
            }
        }


        public override void OpenView()
        {
            base.OpenView();


        }

        /// <summary>
        /// 压锁妖随机BOSS列表
        /// </summary>
        public void SetLeftItemsData()
        {
            // An empty or null list leaves the existing left items and the leftItems array
            // untouched.
            if (list_ranBoss == null || list_ranBoss.Count <= 0)
                return;

            // Rebuilt on every call, so its indices always follow the current list order.
            leftItems = new GameObject[list_ranBoss.Count];

            for (int i = 0; i < list_ranBoss.Count; i++)
            {
                // Buttons are keyed by boss id in their name. A refresh reuses a button that
                // already exists and clones the template only for new ids. A boss dropped from the
                // list keeps its old button.
                GameObject btnObj = NGUITools.FindChild(leftobj, list_ranBoss[i].id.ToString());
                if (btnObj == null)
                    btnObj = NGUITools.AddChild(leftobj, leftItem);
                btnObj.name = list_ranBoss[i].id.ToString();

                leftItems[i] = btnObj;



                BossLeftItem bossItem = new BossLeftItem(btnObj, list_ranBoss[i]);
                bossItem.InitItemData(false);
            }



            // The template sits inside the same grid, so it is hidden before Reposition to keep it
            // out of the layout.
            leftItem.SetActive(false);
            leftGrid.Reposition();
        }

        /// <summary>
        /// Refreshes a single left button after a LEFT_UPDATE. This requires boss ids to be 1-based
        /// positions matching the order used in SetLeftItemsData; for example, id 3 maps to
        /// leftItems[2]. It also requires SetLeftItemsData to have run first.
        /// </summary>
        private void UpdateLeftItemData()
        {
            PCustomDataType.PRandomBoss bosInfo = Singleton<BossRandomMode>.Instance.leftRandombossinfo;

            if (bosInfo != null)
            {

                // InitItemData(true) is the update path; SetLeftItemsData passes false when it
                // first builds an item.
                BossLeftItem bossItem = new BossLeftItem(leftItems[bosInfo.id - 1], bosInfo);
                bossItem.InitItemData(true);
            }

        }

        /// <summary>
        /// Disposes any previous model, then starts an asynchronous monster load. The callback
        /// places the result once it is ready. Until then, the new display is parented under the
        /// model background.
        /// </summary>
        private void loadMonsterMode(MonsterVo monsterVo)
        {
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
            if (MonModel == null)
            {
                // The lambda captures monsterVo so the callback can look up the monster table
                // entry for scaling.
                monsterVo.ModelLoadCallBack = (BaseDisplay dp) => { LoadMonsterCallback(dp, monsterVo); };
                MonModel = MonsterDisplay.CreateMonster(monsterVo);
                MonModel.GoBase.transform.parent = modelBg.transform;
            }
        }

        /// <summary>
        /// Runs when the model finishes loading. If the view closed in the meantime, the display is
        /// disposed and nothing else is done.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            if (!this.IsOpened)
            {
                display.Dispose();
                return;
            }

            SysMonsterVo monsterData = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId);
            display.GoBase.transform.parent = FindChild("right/bossinfo/modelContianer").transform;
            // Moves the model onto the "Viewport" layer so it renders with the UI viewport rather
            // than the game world.
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Viewport"));
            display.GoBase.transform.localPosition = Vector3.zero;
            // The scale reduces to model_radio on each axis: for example, model_radio 80 gives 100
            // × 80 × 0.01 = 80.
            display.GoBase.transform.localScale = new Vector3(100, 100, 100) * monsterData.model_radio * 0.01f;
            display.ChangeDire(3);
            // Removes the monster AI component so no AI logic runs on the preview model.
            AiControllerBase controller = display.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != controller)
                UnityEngine.Object.Destroy(controller);
        }

        public override void Destroy()
        {
            base.Destroy();
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }


        }

        /// <summary>
        /// 设置界面右侧显示，根据数据状态显示 未开始（下注），开始（下注），开始（数值显示）
        /// </summary>
        public void SetRightUIData()
        {

            // Nothing is shown, and the waiting view stays open, until a boss entry exists.
            if (currentRandomBossInfo == null)
            {
                return;
            }

            // State 1 is the betting phase and state 3 is the guess-end phase. Only these two
            // flags feed the layout calls below.
            bool isGuess = currentRandomBossInfo.bossState == 1 ? true : false;
            bool isBossSite = currentRandomBossInfo.bossState == 2 ? true : false;
            bool isBossGuessEnd = currentRandomBossInfo.bossState == 3 ? true : false;
            bool isBossReward = (currentRandomBossInfo.bossState != 0 && currentRandomBossInfo.bossState < 3) ? true : false;


            rightTitleObj.SetActive(!isGuess);
            rightTxtObj.SetActive(isGuess);

            if (isGuess)
            {
                // The top text wraps the boss time from the mode between localized phrases,
                // coloured by ColorConst helpers.
                rightTopTxt.text = ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_100"))
                                    + ColorConst.WhiteText(Singleton<BossRandomMode>.Instance.bossTime.ToString()) +
                                    ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_200") + LanguageManager.GetWord("BossRandomView_300"));
            }


            //创建奖励
            SetBossRewardInfo();


            // The bottom state is set before the right state. In the betting case,
            // ChangeRightState then calls SetBossGuessData, which re-reads the mode and may
            // relabel the buy button.
            ChangeBottomState(isGuess, isBossGuessEnd);
            ChangeRightState(isGuess);
            // Shows the panel that HandleAfterOpenView hid, and closes its waiting view.
            gameObject.SetActive(true);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
        }

        /// <summary>
        /// Refills both reward slots from rightInfo's goods ids, then recomputes which of them are
        /// claimable.
        /// </summary>
        private void SetBossRewardInfo()
        {
            updateItemInfo(winItem, rightInfo.win_reward, lbl_winDesc);
            updateItemInfo(failItem, rightInfo.fail_reward, lbl_failDesc);
            UpdateRewardState();
        }

        private void updateItemInfo(ItemContainer item, uint goodsId, UILabel lbl_desc)
        {
            // The item is initialised both through ItemManager and through setGoods on the
            // container. The description then comes from the item table's use_tips. updateItemInfo
            // reads use_tips without a null check, so a goods id missing from the table will fail
            // here.
            Singleton<ItemManager>.Instance.InitItem(item, goodsId);
            item.setGoods(goodsId);
            item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            SysItemVo itemData = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            lbl_desc.text = itemData.use_tips;
        }

        private void SetBossInfo()
        {
            bossName.text = Singleton<BossRandomMode>.Instance.bossName;

            UpdateBossHp();

        }

        /// <summary>
        /// boss_hp is read on a 0–10000 scale. For example, 7500 gives a slider value of 0.75 and
        /// the text "75%". The {0:N0} format shows the percentage with no decimals. Zero or less
        /// shows a localized word instead of a percentage.
        /// </summary>
        public void UpdateBossHp()
        {
            if (rightInfo.boss_hp > 0)
            {
                hp_progress.value = rightInfo.boss_hp * 0.0001f;
                progress_value.text = string.Format("{0:N0}", rightInfo.boss_hp * 0.01f) + "%";
            }
            else
            {
                hp_progress.value = 0;
                progress_value.text = LanguageManager.GetWord("BossRandomView_400");
            }
        }


        /// <summary>
        /// In betting mode it shows the five boss slots and moves the reward block up to y −59.
        /// Otherwise it shows the boss status, moves the reward block to y −110 and loads the model
        /// only when bornBoss is positive. The guess-success mark follows IsGuessOK.
        /// </summary>
        private void ChangeRightState(bool isGuess)
        {
            bossobj.SetActive(!isGuess);
            guessobj.SetActive(isGuess);
            if (isGuess)
            {
                reward.transform.localPosition = new Vector3(52, -59, 0);
                SetBossGuessData(false);
            }
            else
            {
                reward.transform.localPosition = new Vector3(52, -110, 0);
                if (currentRandomBossInfo.bornBoss > 0)
                {

                    // The model is built from a bare MonsterVo whose monsterId is the bornBoss
                    // value; Type is set to a fixed value before loading.
                    MonsterVo monsterVo = new MonsterVo();
                    monsterVo.Type = 400;
                    monsterVo.monsterId = Convert.ToUInt32(currentRandomBossInfo.bornBoss);
                    loadMonsterMode(monsterVo);




                }
                SetBossInfo();
                isGuessOk.SetActive(Singleton<BossRandomMode>.Instance.IsGuessOK());
            }


        }


        /// <summary>
        /// Re-reads the current boss and rightInfo from the mode, then binds one BossRightItem per
        /// slot. rightInfo.list_boss needs at least five entries, one per slot. isAutoUpdate is
        /// true only on a BOSS_GUESS_RESQ update; that path refreshes bet info instead of building
        /// the items again.
        /// </summary>
        private void SetBossGuessData(bool isAutoUpdate = false)
        {
            currentRandomBossInfo = Singleton<BossRandomMode>.Instance.CureentRandomBossInfo;
            rightInfo = Singleton<BossRandomMode>.Instance.rightInfo;

            // A bet already placed (betRate > 0) locks the buy button. The label used here differs
            // from the one set in ChangeBottomState.
            if (currentRandomBossInfo.betRate > 0)
            {
                btn_buy.label.text = LanguageManager.GetWord("BossRandomView_500");
                btn_buy.isEnabled = false;
            }

            for (int i = 0; i < bossPoints.Length; i++)
            {
                GameObject bossItem = NGUITools.FindChild(bossPoints[i], "bossItem(Clone)");
                BossRightItem bossRightItem = new BossRightItem(bossItem, bossPoints, rightInfo.list_boss[i], currentRandomBossInfo, rightInfo);

                if (!isAutoUpdate)
                {
                    bossRightItem.InitItemData();
                }
                else
                {
                    bossRightItem.UpdateBetInfo();
                }

            }
        }


        /// <summary>
        /// CheckShowQuitTips receives the scene change as a delegate. When it returns true, the
        /// change is left to that delegate; otherwise the scene changes here directly. Both paths
        /// go to rightInfo.mapId.
        /// </summary>
        private void IntoBossMap(GameObject go)
        {
            if (ExperienceMode.CheckShowQuitTips(delegate
            {
                Singleton<MapMode>.Instance.changeScene(rightInfo.mapId);
            }))
            {
                return;
            }
            Singleton<MapMode>.Instance.changeScene(rightInfo.mapId);


        }


        /// <summary>
        /// </summary>
        /// <param name="isGuess"></param>
        /// <param name="isEnd"></param>
        private void ChangeBottomState(bool isGuess, bool isEnd)
        {
            // The betting layout resets the multiplier label to 1 and the cost to 0, shown in a
            // gold NGUI colour tag. Other states start the countdown and set whether the boss map
            // can be entered.
            guessendObj.SetActive(!isGuess);
            guessingObj.SetActive(isGuess);
            if (isGuess)
            {
                lbl_guessNum.text = string.Format("[FED600]{0}[-]", "1");
                lbl_money.text = "0";
                if (currentRandomBossInfo.betRate > 0)
                {
                    btn_buy.label.text = LanguageManager.GetWord("BossRandomView_600");
                    btn_buy.isEnabled = false;
                }
                else
                {
                    btn_buy.isEnabled = true;
                    btn_buy.label.text = LanguageManager.GetWord("BossRandomView_700");
                }


            }
            else
            {
                // Seeds the countdown in seconds from rightInfo; UpdateBossTime then ticks it down
                // by one each second.
                time_end = rightInfo.boss_time;
                UpdateBossTime();

                // Entry is blocked when no entries remain or the guessing phase has ended
                // (bossState 3).
                if (currentRandomBossInfo.restEnterTimes <= 0 || isEnd)
                {
                    btn_into.isEnabled = false;
                }
                else
                {
                    btn_into.isEnabled = true;
                }

                btn_history.SetActive(Singleton<BossRandomMode>.Instance.ShowBossHistory());
            }
        }

        /// <summary>
        /// 设置金额数
        /// </summary>
        /// <param name="bitNum"></param>
        /// <param name="bossNum"></param>
        public void SetMoney(int bitNum, int bossNum)
        {
            int money = 0;
            for (int i = 0; i < rightInfo.list_betMoney.Count; i++)
            {
                if (i < bossNum)
                {
                    money += rightInfo.list_betMoney[i];
                }
            }
            // The same figure is kept as a string for the confirm dialog in GuessingBuy.
            linshi = (money * bitNum).ToString();
            lbl_money.text = (money * bitNum).ToString();
        }

        /// <summary>
        /// Last cost computed by SetMoney, shown in green in the bet confirmation; it starts at
        /// "0".
        /// </summary>
        private string linshi = "0";
        private void GuessingBuy(GameObject go)
        {
            // At least one boss must be selected, otherwise a localized message is shown. The bet
            // request is sent only after the player confirms the dialog.
            if (Singleton<BossRandomMode>.Instance.selectBossNum > 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("BossRandomView_800"), "[09C600]" + linshi + "[-]"), "OK_CANCEL", () =>
                {
                    Singleton<BossRandomMode>.Instance.RequestBet();
                });
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("BossRandomView_900"));
            }
        }

        private void SelecteGuessNum(GameObject go)
        {
        }


        /// <summary>
        /// Reward type 1 is requested from the win slot and type 2 from the fail slot.
        /// </summary>
        private void GetRewardWin(GameObject go)
        {
            Singleton<BossRandomMode>.Instance.RequestReward(1);
        }

        private void GetReardFail(GameObject go)
        {
            Singleton<BossRandomMode>.Instance.RequestReward(2);
        }

        /// <summary>
        /// Clears both reward slots first, hiding the labels and effects and unbinding the buttons.
        /// It then re-enables them only when a bet exists (betRate ≠ 0) and the boss is past the
        /// betting state. Calling it again therefore never leaves a stale claim button bound.
        /// </summary>
        private void UpdateRewardState()
        {
            bool isGuess = currentRandomBossInfo.betRate == 0 ? false : true;



            reward_winObj.SetActive(false);
            reward_failObj.SetActive(false);
            creatRewardEffect(reward_winItem, false);
            creatRewardEffect(reward_failItem, false);
            btn_GetFail.onClick = null;
            btn_GetWin.onClick = null;

            if (isGuess && currentRandomBossInfo.bossState != 1)
            {
                switch (currentRandomBossInfo.rewardState)
                {
                    // rewardState 1 offers only the fail slot, and only when more than one boss
                    // was bet on. If the guess succeeded the amount excludes the winning boss. For
                    // example, betRate 3 with three bosses gives 3 × 2 = 6 if the guess succeeded,
                    // otherwise 3 × 3 = 9.
                    case 1:
                        if (currentRandomBossInfo.betBoss.Count - 1 > 0)
                        {
                            creatRewardEffect(reward_failItem, true);
                            reward_failObj.SetActive(true);
                            btn_GetFail.onClick = GetReardFail;
                            if (Singleton<BossRandomMode>.Instance.IsGuessOK())
                            {
                                lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1000"), currentRandomBossInfo.betRate * (currentRandomBossInfo.betBoss.Count - 1));
                            }
                            else
                            {
                                lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1100"), currentRandomBossInfo.betRate * (currentRandomBossInfo.betBoss.Count));


                            }


                        }
                        break;
                    // rewardState 2 offers only the win slot, and only when the guess succeeded;
                    // its amount is betRate.
                    case 2:
                        if (Singleton<BossRandomMode>.Instance.IsGuessOK())
                        {
                            creatRewardEffect(reward_winItem, true);

                            btn_GetWin.onClick = GetRewardWin;
                            reward_winObj.SetActive(true);
                            lbl_rewardWin.text = string.Format(LanguageManager.GetWord("BossRandomView_1200"), currentRandomBossInfo.betRate);
                        }
                        break;
                    // rewardState 0 on a successful guess offers the win slot, plus the fail slot
                    // for the other bosses when there are more than one. On a failed guess it
                    // offers only the fail slot, covering every boss bet on.
                    case 0:
                        if (Singleton<BossRandomMode>.Instance.IsGuessOK())
                        {
                            creatRewardEffect(reward_winItem, true);
                            reward_winObj.SetActive(true);
                            btn_GetWin.onClick = GetRewardWin;
                            lbl_rewardWin.text = string.Format(LanguageManager.GetWord("BossRandomView_1300"), currentRandomBossInfo.betRate);
                            if (currentRandomBossInfo.betBoss.Count - 1 > 0)
                            {
                                creatRewardEffect(reward_failItem, true);
                                reward_failObj.SetActive(true);
                                btn_GetFail.onClick = GetReardFail;
                                lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1400"), currentRandomBossInfo.betRate * (currentRandomBossInfo.betBoss.Count - 1));
                            }
                        }
                        else
                        {
                            creatRewardEffect(reward_failItem, true);
                            reward_failObj.SetActive(true);
                            btn_GetFail.onClick = GetReardFail;
                            lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1500"), currentRandomBossInfo.betRate * (currentRandomBossInfo.betBoss.Count));
                        }
                        break;
                    // Any other reward state leaves both slots hidden, matching the reset above.
                    default:

                        creatRewardEffect(reward_winItem, false);
                        creatRewardEffect(reward_failItem, false);
                        reward_winObj.SetActive(false);
                        reward_failObj.SetActive(false);
                        break;
                }


            }
        }


        /// <summary>
        /// 随机BOSS数据更新
        /// </summary>
        private void UpdateRandomBossInfo()
        {
            list_ranBoss = Singleton<BossRandomMode>.Instance.List_RandomBossInfo;

            SetLeftItemsData();
        }

        /// <summary>
        /// 右侧
        /// </summary>
        private void UpdateRightInfo()
        {
            // Takes fresh copies from the mode before the right pane is redrawn, since
            // SetRightUIData reads only these fields.
            currentRandomBossInfo = Singleton<BossRandomMode>.Instance.CureentRandomBossInfo;
            rightInfo = Singleton<BossRandomMode>.Instance.rightInfo;
            SetRightUIData();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossRandomMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossRandomMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Dispatches mode notifications by code. Right info redraws the whole right pane, and left
        /// info rebuilds the list. LEFT_UPDATE refreshes one left button, a guess response
        /// refreshes slot bet info, and a reward-state change redraws only the reward slots.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == (int)OpType.RIGHT_INFO_RESP)
            {
                UpdateRightInfo();
            }
            else if (code == (int)OpType.LEFT_UPDATE)
            {
                UpdateLeftItemData();
            }
            else if (code == (int)OpType.BOSS_GUESS_RESQ)
            {
                SetBossGuessData(true);
            }
            else if (code == (int)OpType.LEFT_INFO_RESP)
            {
                UpdateRandomBossInfo();
            }
            else if (code == (int)OpType.BOSS_REWARD_STATE)
            {
                UpdateRewardState();
            }
        }
        #region
        /// <summary>
        /// Steps guessNum back through the mode's nums array and wraps from the first entry to the
        /// last. For example, with nums {1, 2, 5}, 1 becomes 5. If guessNum is not found in nums,
        /// it stays unchanged, but the cost is still recomputed.
        /// </summary>
        private void SetGuessBackNum(GameObject go)
        {
            for (int i = 0; i < Singleton<BossRandomMode>.Instance.nums.Length; i++)
            {
                if (Singleton<BossRandomMode>.Instance.nums[i] == Singleton<BossRandomMode>.Instance.guessNum)
                {

                    if (i > 0)
                    {
                        Singleton<BossRandomMode>.Instance.guessNum = Singleton<BossRandomMode>.Instance.nums[i - 1];
                        lbl_guessNum.text = string.Format("[FED600]{0}[-]", Singleton<BossRandomMode>.Instance.guessNum.ToString());
                    }
                    else
                    {
                        Singleton<BossRandomMode>.Instance.guessNum = Singleton<BossRandomMode>.Instance.nums[Singleton<BossRandomMode>.Instance.nums.Length - 1];
                        lbl_guessNum.text = string.Format("[FED600]{0}[-]", Singleton<BossRandomMode>.Instance.guessNum.ToString());
                    }

                    break;
                }
            }

            SetMoney(Singleton<BossRandomMode>.Instance.guessNum, Singleton<BossRandomMode>.Instance.selectBossNum);
        }

        /// <summary>
        /// Mirror of SetGuessBackNum: steps forward and wraps from the last entry to the first, so
        /// 5 becomes 1 with nums {1, 2, 5}.
        /// </summary>
        private void SetGuessNextNum(GameObject go)
        {
            for (int i = 0; i < Singleton<BossRandomMode>.Instance.nums.Length; i++)
            {
                if (Singleton<BossRandomMode>.Instance.nums[i] == Singleton<BossRandomMode>.Instance.guessNum)
                {

                    if (i < Singleton<BossRandomMode>.Instance.nums.Length - 1)
                    {
                        Singleton<BossRandomMode>.Instance.guessNum = Singleton<BossRandomMode>.Instance.nums[i + 1];
                        lbl_guessNum.text = string.Format("[FED600]{0}[-]", Singleton<BossRandomMode>.Instance.guessNum.ToString());
                    }
                    else
                    {
                        Singleton<BossRandomMode>.Instance.guessNum = Singleton<BossRandomMode>.Instance.nums[0];
                        lbl_guessNum.text = string.Format("[FED600]{0}[-]", Singleton<BossRandomMode>.Instance.guessNum.ToString());
                    }

                    break;
                }
            }

            SetMoney(Singleton<BossRandomMode>.Instance.guessNum, Singleton<BossRandomMode>.Instance.selectBossNum);
        }
        #endregion

        /// <summary>
        /// Seconds left on the countdown; zero shows the finished text.
        /// </summary>
        private uint time_end = 0;
        /// <summary>
        /// Each call takes one second off, then shows minutes:seconds with two digits each. For
        /// example, 125 becomes 124 and is shown as "02:04". It reschedules itself one second later
        /// on the shared vp_timeh handle until time_end reaches 0.
        /// </summary>
        private void UpdateBossTime()
        {
            if (time_end > 0)
            {
                time_end -= 1;
                uint second = time_end / 60;
                uint deca = time_end % 60;
                lbl_bossState.text = ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_1600")) + ColorConst.WhiteText(string.Format("{0:D2}", second) + ":" + string.Format("{0:D2}", deca));
                vp_Timer.In(1f, UpdateBossTime, vp_timeh);
            }
            else
            {
                lbl_bossState.text = ColorConst.RedText(LanguageManager.GetWord("BossRandomView_1700"));
            }

        }
        /// <summary>
        /// Single timer handle reused by every UpdateBossTime reschedule.
        /// </summary>
        vp_Timer.Handle vp_timeh = new vp_Timer.Handle();


        /// <summary>
        /// With isShowEffect true it loads the UI effect asset asynchronously. When the asset
        /// arrives it replaces any child named "effect" under parentObj with a fresh instance. With
        /// false it only deactivates the existing effect child and destroys nothing.
        /// </summary>
        void creatRewardEffect(GameObject parentObj, bool isShowEffect)
        {
            GameObject skillObj = null;
            GameObject effect = NGUITools.FindChild(parentObj, "effect");
            if (isShowEffect)
            {
                uint effectId = 30048;
                string url = UrlUtils.GetUIEffectUrl(effectId.ToString());
                AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
                {
                    // The lookup is repeated inside the callback because another load may have
                    // added an effect after the first lookup.
                    effect = NGUITools.FindChild(parentObj, "effect");
                    if (effect != null)
                    {
                        effect.SetActive(false);
                        UnityEngine.Object.Destroy(effect);

                    }
                    if (obj1 != null)
                    {
                        skillObj = (GameObject)UnityEngine.Object.Instantiate(obj1);
                        CommonEffectControler.DoGameObject(skillObj, url);
                        skillObj.SetActive(false);
                        skillObj.name = "effect";

                        // The prefab's scale is saved before reparenting; setting transform.parent
                        // keeps world transforms, which would otherwise change the local scale
                        // under the UI parent.
                        var ls = skillObj.transform.localScale;
                        skillObj.transform.parent = parentObj.transform;
                        skillObj.transform.localPosition = Vector3.zero;
                        skillObj.transform.localScale = ls;
                        skillObj.transform.localEulerAngles = Vector3.zero;
                        // The effect is activated only after it is fully positioned, since it was
                        // kept inactive during setup.
                        skillObj.SetActive(true);

                    }

                }
                   );
            }

            else
            {
                if (effect != null)
                {
                    effect.SetActive(false);

                }



            }

        }

        /// <summary>
        /// Opens the boss history view; ChangeBottomState shows this button only when the mode's
        /// ShowBossHistory allows it.
        /// </summary>
        private void openHistoryView(GameObject go)
        {

            Singleton<Assets.Scripts.com.game.module.SummonBoss.BossHistoryView>.Instance.OpenView();

        }




    }
}
