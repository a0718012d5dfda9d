/*
 * Drives a two-panel boss betting screen whose data all comes from the BossRandomMode singleton.
 * The left panel lists the random bosses. The right panel switches on bossState: in the betting
 * phase it shows five boss slots, a multiplier selector and a cost; otherwise it shows the boss
 * model, HP, a countdown, an enter button and reward claims. Opening the view hides it behind
 * WaitingView. It reappears only once DataUpdated receives code 4 and SetRightUIData runs. Later
 * codes refresh only the part they concern. currentRandomBossInfo and rightInfo are copies taken
 * from the mode before each right-panel refresh, while guessNum and selectBossNum stay in the
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.module.test;
using com.game.module;
using com.game.utils;
using com.game.manager;
using Com.Game.Module.Manager;
using com.net.interfaces;
using Com.Game.Module.Boss;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.consts;
using com.game.module.map;
using com.game.module.effect;
using Assets.Scripts.com.game.module.SummonBoss;
using com.game.vo;
using com.game.data;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.controller;
namespace Com.Game.Module.SummonBoss
{
    public class BossRandomView : BaseView<BossRandomView>
    {
        private GameObject leftobj;
        private GameObject btnlistobj;
        private GameObject bossobj;
        private GameObject guessobj;
        private GameObject isGuessOk;
        private GameObject leftItem;
        private GameObject reward_winItem;
        private GameObject reward_failItem;
        private GameObject reward_winObj;
        private GameObject reward_failObj;
        private GameObject winEffect;
        private GameObject failEffect;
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
        private UIGrid leftGrid;

        private TweenPlay tplay;
        private bool isTweenShow = false;

        private Button btn_back;
        private Button btn_next;
        private Button btn_guessNum;
        private Button btn_buy;
        private Button btn_GetFail;
        private Button btn_GetWin;
        private UILabel lbl_guessNum;
        private UILabel lbl_money;
        private Button[] btnlist = new Button[4];
        private Button btn_into;
        private Button btn_history;
        private UILabel lbl_bossState;
        private UISlider hp_progress;
        private UILabel bossName;
        private UILabel progress_value;
        private GameObject bossPoint1;
        private GameObject bossPoint2;
        private GameObject bossPoint3;
        private GameObject bossPoint4;
        private GameObject bossPoint5;
        private GameObject bossItem;
        private GameObject[] bossPoints;
        private GameObject[] leftItems;
        private UILabel rightTopTxt;

        public override string url
        {
            get
            {
                return "UI/SummonBoss/BossRandomView.assetbundle";
            }
        }

        public PCustomDataType.PRandomBoss currentRandomBossInfo;
        public List<PCustomDataType.PRandomBoss> list_ranBoss;
        public RightInfo rightInfo;
        /// <summary>
        /// Besides identifying the panel, this id is also passed to RulesView when the rule button
        /// is pressed, so the rules shown match this screen.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 74;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        /// <summary>
        /// Returning true lets the base view destroy the UI when it closes; Destroy below then
        /// cancels the countdown and disposes the boss model.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Caches every widget by hierarchy path and wires the buttons, so the paths must match the
        /// loaded asset bundle. The two reward buttons get no handler here, because
        /// UpdateRewardState assigns or clears them each time it runs.
        /// </summary>
        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                this.CloseView(); 
            };

            leftobj = FindChild("left/ScrolView/grid");
            leftItem = FindChild("left/ScrolView/grid/btnItem");
            leftGrid = this.FindInChild<UIGrid>("left/ScrolView/grid");

            guessingObj = FindChild("right/bottom/guessing");
            btn_guessNum = this.FindInChild<Button>("right/bottom/guessing/guessNum/btn_multiple");
            lbl_guessNum = this.FindInChild<UILabel>("right/bottom/guessing/guessNum/btn_multiple/label");
            lbl_money = this.FindInChild<UILabel>("right/bottom/guessing/lblxiaohao/num");
            tplay = this.FindInChild<TweenPlay>("right/bottom/guessing/guessNum/btn_multiple");
            btn_buy = this.FindInChild<Button>("right/bottom/guessing/btn_buy");
            btn_buy.onClick = GuessingBuy;

            btn_back = this.FindInChild<Button>("right/bottom/guessing/guessNum/btn_left");
            btn_back.onClick += SetGuessBackNum;
            btn_next = this.FindInChild<Button>("right/bottom/guessing/guessNum/btn_right");
            btn_next.onClick += SetGuessNextNum;

            guessendObj = FindChild("right/bottom/guessend");
            btn_into = this.FindInChild<Button>("right/bottom/guessend/btn_into");
            btn_into.onClick = IntoBossMap;

            lbl_bossState = this.FindInChild<UILabel>("right/bottom/guessend/boss_state");
            btn_history = this.FindInChild<Button>("right/bottom/guessend/btn_history");
            btn_history.onClick = openHistoryView;

            lbl_wintxt = this.FindInChild<UILabel>("right/reward/lbl_wintxt");
            reward_winItem = FindChild("right/reward/lbl_wintxt/reward_win");
            // AddMissingComponent reuses an existing ItemContainer, so the container is set up
            // once here and later only refilled by updateItemInfo.
            winItem = reward_winItem.AddMissingComponent<ItemContainer>();
            winItem.initContainer();
            lbl_winDesc = this.FindInChild<UILabel>("right/reward/lbl_wintxt/reward_desc");
            btn_GetWin = this.FindInChild<Button>("right/reward/lbl_wintxt/reward_win");

            reward_winObj = FindChild("right/reward/lbl_wintxt/rewardimg");
            lbl_rewardWin = this.FindInChild<UILabel>("right/reward/lbl_wintxt/rewardimg/Label");

            winEffect = FindChild("right/reward/lbl_wintxt/reward_win/effect");

            lbl_failtxt = this.FindInChild<UILabel>("right/reward/lbl_failtxt");
            reward_failItem = FindChild("right/reward/lbl_failtxt/reward_fail");
            failItem = reward_failItem.AddMissingComponent<ItemContainer>();
            failItem.initContainer();
            lbl_failDesc = this.FindInChild<UILabel>("right/reward/lbl_failtxt/reward_desc");
            btn_GetFail = this.FindInChild<Button>("right/reward/lbl_failtxt/reward_fail");

            reward_failObj = FindChild("right/reward/lbl_failtxt/rewardimg");
            lbl_rewardFail = this.FindInChild<UILabel>("right/reward/lbl_failtxt/rewardimg/Label");
            failEffect = FindChild("right/reward/lbl_failtxt/reward_fail/effect");

            bossobj = FindChild("right/bossinfo");
            modelBg = FindChild("right/bossinfo/juesebg");
            hp_progress = this.FindInChild<UISlider>("right/bossinfo/hp_progress");

            progress_value = this.FindInChild<UILabel>("right/bossinfo/hp_progress/progress_value");
            bossName = this.FindInChild<UILabel>("right/bossinfo/bossname");

            isGuessOk = FindChild("right/bossinfo/isOKsprite");

            guessobj = FindChild("right/guessinfo");
            bossPoint1 = FindChild("right/guessinfo/1");
            bossPoint2 = FindChild("right/guessinfo/2");
            bossPoint3 = FindChild("right/guessinfo/3");
            bossPoint4 = FindChild("right/guessinfo/4");
            bossPoint5 = FindChild("right/guessinfo/5");

            bossItem = FindChild("right/guessinfo/bossItem");
            // Each of the five slots gets its own clone of the bossItem template. SetBossGuessData
            // finds it again by the default Unity clone name "bossItem(Clone)", so the template's
            // name must not change.
            bossPoints = new GameObject[] { bossPoint1, bossPoint2, bossPoint3, bossPoint4, bossPoint5 };
            for (int i = 0; i < bossPoints.Length; i++)
            {
                GameObject go = NGUITools.AddChild(bossPoints[i], bossItem);
                go.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }
            // The template is hidden only after cloning, so the clones start active while the
            // template stays out of view.
            bossItem.SetActive(false);

            rightTxtObj = FindChild("right/top/bosstitle");
            rightTopTxt = this.FindInChild<UILabel>("right/top/bosstitle");
            rightTitleObj = FindChild("right/top/right_title");

            this.FindInChild<Button>("title_bg/rule").onPress = (go, state) =>
                {
                    RulesView.instance.ShowWindow(this.panelID);
                };
        }

        /// <summary>
        /// The view is hidden and the waiting overlay shown until the right-panel data arrives.
        /// SetRightUIData reverses both, so the screen only appears fully populated.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.gameObject.SetActive(false);
            
            Singleton<WaitingView>.Instance.OpenView();

            UpdateRandomBossInfo();
           
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        /// <summary>
        /// Builds one left-list entry per boss from list_ranBoss, naming each by its id. Null or
        /// empty lists leave the current entries untouched.
        /// </summary>
        public void SetLeftItemsData()
        {
            if (list_ranBoss == null || list_ranBoss.Count <= 0)
                return;

            // Items from an earlier call are removed before the list is rebuilt, so this runs on
            // open and on code 1.
            if (leftItems != null)
            {
                for (int i = 0; i < leftItems.Length; i++)
                {
                    if (leftItems[i] != null)
                        NGUITools.Destroy(leftItems[i]);
                }
            }
            // leftItems is filled in list order, and UpdateLeftItemData later indexes it by id
            // minus one.
            leftItems = new GameObject[list_ranBoss.Count];
            for (int i = 0; i < list_ranBoss.Count; i++)
            {
                GameObject go = NGUITools.AddChild(leftobj, leftItem);
                go.SetActive(true);
                go.name = list_ranBoss[i].id.ToString();
                leftItems[i] = go;

                BossLeftItem item = new BossLeftItem(go, list_ranBoss[i]);
                item.InitItemData(false);
            }

            leftGrid.Reposition();
            // The template lives inside the same grid, so it is hidden after Reposition; on the
            // first call it is still active and is placed by the grid along with the clones.
            leftItem.SetActive(false);
        }

        /// <summary>
        /// Handles code 2 by re-initialising only the entry for leftRandombossinfo, passing true
        /// instead of false. It relies on ids being 1-based and matching list order: a boss with id
        /// 3 updates leftItems[2]. It also needs SetLeftItemsData to have run first.
        /// </summary>
        private void UpdateLeftItemData()
        {
            PCustomDataType.PRandomBoss cururentRanboss = Singleton<BossRandomMode>.Instance.leftRandombossinfo;
            if (cururentRanboss != null)
            {
                BossLeftItem item = new BossLeftItem(leftItems[cururentRanboss.id - 1], cururentRanboss);
                item.InitItemData(true);
            }
        }

        /// <summary>
        /// Disposes any previous model before creating a new one, so only one preview exists. The
        /// load callback is set before CreateMonster so it is in place when loading completes.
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
                monsterVo.ModelLoadCallBack = (BaseDisplay dp) => { LoadMonsterCallback(dp, monsterVo); };
                MonModel = MonsterDisplay.CreateMonster(monsterVo);
                MonModel.GoBase.transform.parent = modelBg.transform;
            }
        }

        /// <summary>
        /// Runs when the model finishes loading. If the view has closed meanwhile, the display is
        /// disposed instead of being parented to destroyed UI.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            if (!this.IsOpened)
            {
                display.Dispose();
                return;
            }
            SysMonsterVo sysMonsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId);
           
            display.GoBase.transform.parent = FindChild("right/bossinfo/modelContianer").transform;
            // Moving the model onto the Viewport layer puts it on the layer used for the on-screen
            // preview rather than the world layers.
            NGUITools.SetLayer(display.GoBase,LayerMask.NameToLayer("Viewport"));
            display.GoBase.transform.localPosition = Vector3.zero;
            
            // model_radio acts as a percentage of a base scale of 100: a model_radio of 120 gives
            // 100 × 120 × 0.01 = 120 on each axis.
            display.GoBase.transform.localScale = new Vector3(100f, 100f, 100f) * (float)sysMonsterVo.model_radio * 0.01f;
            display.ChangeDire(3);

            // The AI controller is removed so the preview model stays still instead of running
            // monster behaviour.
            if (null != display.Controller.gameObject.GetComponent<MonsterAiController>())
            {
                GameObject.Destroy(display.Controller.gameObject.GetComponent<MonsterAiController>());
            }
        }

        public override void Destroy()
        {
            // The countdown is cancelled first so UpdateBossTime cannot fire again and write to
            // labels the base class is about to destroy.
            vp_timeh.Cancel();
            base.Destroy();
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
        }
        /// <summary>
        /// Rebuilds the whole right panel from currentRandomBossInfo. bossState 1 means the betting
        /// phase and 3 means the end state; other values show the boss panel with entry still
        /// possible. This call is what finally shows the view and closes the waiting overlay.
        /// </summary>
        public void SetRightUIData()
        {
            if (currentRandomBossInfo == null)
                return;

            bool isGuess = currentRandomBossInfo.bossState == 1 ? true : false;
            bool isShow = currentRandomBossInfo.bossState == 2 ? true : false;
            bool isEnd = currentRandomBossInfo.bossState == 3;
            bool isAnnounceResult = currentRandomBossInfo.bossState != 0 && currentRandomBossInfo.bossState < 3 ? true : false;

            // Only one of the two top titles is visible: the text title during betting, the fixed
            // title otherwise.
            rightTitleObj.SetActive(!isGuess);
            rightTxtObj.SetActive(isGuess);

            if (isGuess)
            {
                rightTopTxt.text = ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_100")) + ColorConst.WhiteText(Singleton<BossRandomMode>.Instance.bossTime.ToString()) + ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_200") + LanguageManager.GetWord("BossRandomView_300"));
            }

            // Rewards are filled before the bottom and right panels, and UpdateRewardState only
            // acts outside the betting phase.
            SetBossRewardInfo();

            ChangeBottomState(isGuess, isEnd);
            ChangeRightState(isGuess);

            this.gameObject.SetActive(true);
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void SetBossRewardInfo()
        {
            updateItemInfo(winItem, rightInfo.win_reward, lbl_winDesc);
            updateItemInfo(failItem, rightInfo.fail_reward, lbl_failDesc);
            UpdateRewardState();
        }
        /// <summary>
        /// Fills one reward slot with an item and shows that item's use_tips as its description; it
        /// needs a SysItemVo to exist for goodsId.
        /// </summary>
        private void updateItemInfo(ItemContainer item, uint goodsId, UILabel lbl_desc)
        {
            Singleton<ItemManager>.Instance.InitItem(item, goodsId);
            item.setGoods(goodsId);
            item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            lbl_desc.text = sysItemVo.use_tips;
        }

        private void SetBossInfo()
        {
            bossName.text = Singleton<BossRandomMode>.Instance.bossName;
            UpdateBossHp();
        }
        /// <summary>
        /// boss_hp is in hundredths of a percent: 7520 gives a slider value of 0.752 and the label
        /// "75%". Zero or below shows an empty bar and a word in place of a number.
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
        /// During betting, the five boss slots are shown; otherwise the boss panel is shown. A
        /// model is loaded only when bornBoss is positive, and the check mark reflects whether the
        /// mode reports the guess as correct.
        /// </summary>
        private void ChangeRightState(bool isGuess)
        {
            bossobj.SetActive(!isGuess);
            guessobj.SetActive(isGuess);
            if (isGuess)
            {
                SetBossGuessData(false);
            }
            else
            {
                if (currentRandomBossInfo.bornBoss > 0)
                {
                    MonsterVo mData = new MonsterVo();
                    mData.Type = 400;
                    mData.monsterId = Convert.ToUInt32(currentRandomBossInfo.bornBoss);
                    loadMonsterMode(mData);
                }

                SetBossInfo();

                isGuessOk.SetActive(Singleton<BossRandomMode>.Instance.IsGuessOK());
            }

        }
        /// <summary>
        /// Refreshes both cached data objects from the mode before drawing. It reads five entries
        /// of rightInfo.list_boss, one per slot, so that list must have at least five. Passing true
        /// (code 3) only updates the bet display on each slot; passing false does the full
        /// initialisation.
        /// </summary>
        private void SetBossGuessData(bool isAutoUpdate)
        {
            currentRandomBossInfo = Singleton<BossRandomMode>.Instance.CureentRandomBossInfo;
            rightInfo = Singleton<BossRandomMode>.Instance.rightInfo;
            // A positive betRate means a bet was already placed, so buying is locked.
            if (currentRandomBossInfo.betRate > 0)
            {
                btn_buy.label.text = LanguageManager.GetWord("BossRandomView_500");
                btn_buy.isEnabled = false;
            }
            for (int i = 0; i < bossPoints.Length; i++)
            {
                BossRightItem itemInfo = new BossRightItem(NGUITools.FindChild(bossPoints[i], "bossItem(Clone)"), bossPoints, rightInfo.list_boss[i], currentRandomBossInfo, rightInfo);
                if (!isAutoUpdate)
                {
                    itemInfo.InitItemData();
                }
                else
                {
                    itemInfo.UpdateBetInfo();
                }
            }
        }
        /// <summary>
        /// Closes the screen before changing scene, so the view is torn down before the boss map
        /// loads.
        /// </summary>
        private void IntoBossMap(GameObject go)
        {
            CloseView();
            Singleton<MapMode>.Instance.changeScene(rightInfo.mapId,false,5,1.5f,0,null);
            
        }

        /// <summary>
        /// In the betting phase, this resets the multiplier label to 1 and the cost label to 0,
        /// then locks or unlocks buying by betRate. Outside that phase it starts the countdown from
        /// boss_time. It disables entry when no entries remain or the state is the end state, and
        /// shows history only if the mode allows it.
        /// </summary>
        private void ChangeBottomState(bool isGuess, bool isEnd)
        {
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
                time_end = rightInfo.boss_time;
                UpdateBossTime();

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
        /// Holds the last computed cost as text so GuessingBuy can show it in the confirmation
        /// dialog.
        /// </summary>
        private string linshi = "0";
        /// <summary>
        /// Adds the costs of the first bossNum entries of list_betMoney and multiplies by the
        /// multiplier. With costs 100, 200 and 300, bossNum 2 and bitNum 3, the cost is (100 + 200)
        /// × 3 = 900. A bossNum of 0 gives 0.
        /// </summary>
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
            linshi = (money * bitNum).ToString();
            lbl_money.text = (money * bitNum).ToString();
        }
        /// <summary>
        /// Buying needs at least one selected boss. The bet request is sent only when the player
        /// confirms the dialog showing the cost, and it is sent through the mode with no arguments,
        /// so the mode's own guessNum and selection are used.
        /// </summary>
        private void GuessingBuy(GameObject go)
        {
            if (Singleton<BossRandomMode>.Instance.selectBossNum > 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("BossRandomView_800"), "[09C600]" + linshi + "[-]"), "OK_CANCEL", () => { Singleton<BossRandomMode>.Instance.RequestBet(); });
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("BossRandomView_900"), MessageManager.ShowType.NORMAL);
            }
        }

        private void SelecteGuessNum(GameObject go)
        {
        }

        /// <summary>
        /// 1 and 2 are the two reward kinds the mode requests, matching the win slot and the fail
        /// slot.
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
        /// Clears both reward images, effects and click handlers on every call, so a slot never
        /// stays claimable from an earlier state. Rewards are then shown only when a bet exists
        /// (betRate above 0) and the betting phase is over. Each branch depends on rewardState and
        /// whether the guess was correct.
        /// </summary>
        private void UpdateRewardState()
        {
            bool isbetboss = currentRandomBossInfo.betRate == 0 ? false : true;
            reward_winObj.SetActive(false);
            reward_failObj.SetActive(false);
            creatRewardEffect(reward_winItem, false);
            creatRewardEffect(reward_failItem, false);
            btn_GetFail.onClick = null;
            btn_GetWin.onClick = null;

            if (isbetboss && currentRandomBossInfo.bossState != 1)
            {
                switch (currentRandomBossInfo.rewardState)
                {
                    // Only the fail reward is offered, and only when two or more bosses were bet
                    // on. With betRate 2 and three bosses bet, a correct guess pays 2 × (3 − 1) =
                    // 4, otherwise 2 × 3 = 6.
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
                                lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1100"), currentRandomBossInfo.betRate * currentRandomBossInfo.betBoss.Count);
                            }
                        }
                        break;
                    // Only the win reward is offered, and only if the guess was correct; otherwise
                    // nothing is shown.
                    case 2:
                        if (Singleton<BossRandomMode>.Instance.IsGuessOK())
                        {
                            creatRewardEffect(reward_winItem, true);
                            btn_GetWin.onClick = GetRewardWin;
                            reward_winObj.SetActive(true);
                            lbl_rewardWin.text = string.Format(LanguageManager.GetWord("BossRandomView_1200"), currentRandomBossInfo.betRate);
                        }
                        break;
                    // With a correct guess, the win reward pays betRate, and the other bosses bet
                    // on also offer a fail reward of betRate times (count − 1). With a wrong
                    // guess, only the fail reward is offered, for every boss bet on.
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
        /// Handles the initial load and code 1 by taking the current boss list from the mode and
        /// rebuilding the left panel.
        /// </summary>
        private void UpdateRandomBossInfo()
        {
            list_ranBoss = Singleton<BossRandomMode>.Instance.List_RandomBossInfo;
            SetLeftItemsData();
        }
        /// <summary>
        /// Handles code 4: recopies the mode's current boss and right-panel data, then redraws the
        /// whole right side.
        /// </summary>
        private void UpdateRightInfo()
        {
            currentRandomBossInfo = Singleton<BossRandomMode>.Instance.CureentRandomBossInfo;
            rightInfo = Singleton<BossRandomMode>.Instance.rightInfo;
            SetRightUIData();
        }

        /// <summary>
        /// The subscription pairs with CancelUpdateHandler, so DataUpdated only runs while the base
        /// view keeps this view registered.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<BossRandomMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossRandomMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Dispatches mode notifications: 1 rebuilds the left list, 2 refreshes one left entry, 3
        /// updates bet info on the slots, 4 redraws the right panel and 5 redraws only the rewards.
        /// Other codes are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == 4)
            {
                UpdateRightInfo();
            }
            else if (code == 2)
            {
                UpdateLeftItemData();
            }
            else if (code == 3)
            {
                SetBossGuessData(true);
            }
            else if (code == 1)
            {
                UpdateRandomBossInfo();
            }
            else if (code == 5)
            {
                UpdateRewardState();
            }
        }

        /// <summary>
        /// Steps guessNum to the previous value in the mode's nums array, wrapping from the first
        /// to the last: with nums 1, 2, 5, 10, going back from 1 gives 10. If guessNum is not in
        /// nums, it stays the same. The cost is recomputed in either case.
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
        /// Steps guessNum to the next value in nums, wrapping from the last to the first: with nums
        /// 1, 2, 5, 10, going forward from 10 gives 1. The cost is then recomputed from the new
        /// multiplier and the mode's selectBossNum.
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
        /// <summary>
        /// Seconds left on the countdown; set from rightInfo.boss_time by ChangeBottomState and
        /// counted down by UpdateBossTime.
        /// </summary>
        private uint time_end = 0;
        /// <summary>
        /// Shared timer handle used for every reschedule, so Destroy can cancel the pending tick.
        /// </summary>
        vp_Timer.Handle vp_timeh = new vp_Timer.Handle();
        /// <summary>
        /// Decrements before displaying, so a start value of 125 first shows "02:04". It then
        /// reschedules itself one second later on the shared handle. At zero it stops and shows the
        /// red end text.
        /// </summary>
        private void UpdateBossTime()
        {
            if (time_end > 0)
            {
                time_end--;
                uint fen = time_end / 60;
                uint miao = time_end % 60;
                lbl_bossState.text = ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_1600")) + ColorConst.WhiteText(string.Format("{0:D2}", fen) + ":" + string.Format("{0:D2}", miao));
                vp_Timer.In(1f, UpdateBossTime, vp_timeh);
            }
            else
            {
                lbl_bossState.text = ColorConst.RedText(LanguageManager.GetWord("BossRandomView_1700"));
            }
        }

        /// <summary>
        /// Hides any existing "effect" child at once. When asked to show, it loads the UI effect
        /// asynchronously, and once loaded it destroys the old child. The new instance is named
        /// "effect" so the next call finds and replaces it, and its prefab scale is kept across
        /// reparenting.
        /// </summary>
        private void creatRewardEffect(GameObject parentObj, bool isShowEffect)
        {

            GameObject effect = NGUITools.FindChild(parentObj, "effect");

            if (effect != null)
            {
                effect.SetActive(false);
            }

            if (isShowEffect)
            {
                uint effectId = 30048;
                string url = UrlUtils.GetUIEffectUrl(effectId.ToString());

                AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
                {
                    GameObject effect1 = NGUITools.FindChild(parentObj, "effect");

                    if (effect1 != null)
                    {
                        effect1.SetActive(false);
                        GameObject.Destroy(effect1);
                    }
                    if (obj1 != null)
                    {

                        GameObject plane = GameObject.Instantiate(obj1) as GameObject;
                        CommonEffectControler.DoGameObject(plane, url);
                        plane.SetActive(false);
                        plane.name = "effect";

                        Vector3 temp = plane.transform.localScale;
                        plane.transform.parent = parentObj.transform;
                        plane.transform.localPosition = Vector3.zero;
                        plane.transform.localScale = temp;
                        plane.transform.localEulerAngles = Vector3.zero;

                        plane.SetActive(true);
                    }


                });

            }

        }
        private void openHistoryView(GameObject go)
        {
            Singleton<BossHistoryView>.Instance.OpenView();
        }

        #region 怪物模型

        /// <summary>
        /// The boss preview display; created in loadMonsterMode and disposed there, on replacement,
        /// or in Destroy.
        /// </summary>
        private MonsterDisplay MonModel;

        /// <summary>
        /// Initial parent for a new model; LoadMonsterCallback moves the loaded model under the
        /// model container instead.
        /// </summary>
        private GameObject modelBg;
        #endregion
    }
}
