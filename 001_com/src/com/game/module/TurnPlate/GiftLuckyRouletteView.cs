/*
 * Runs the lucky roulette screen: a tab for each roulette in the mode's infoList, a spinning
 * arrow, two draw buttons and four rolling log rows. Button clicks send draw requests through
 * GiftLuckyRouletteControl. Results come back as numeric codes on the mode's dataUpdatedWithParam
 * event and are handled in OnDataUpdateParam, which spins or snaps the arrow; OnRotationEnd then
 * logs and shows the reward. While the arrow spins, isPlaying blocks closing, tab switching,
 * drawing, the rules popup and log polling. The selected roulette is mirrored into the mode's
 * currRouletteVO. After opening, the view stays hidden behind a waiting view until the first log
 * reply arrives, and a repeating timer keeps requesting the log.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.module.GiftLuckyRoulette;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.manager;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Waiting;
using com.game.data;
using com.game.module.GetTrumpEffectView;

namespace com.game.module.TurnPlate
{

    public class GiftLuckyRouletteView : BaseView<GiftLuckyRouletteView>
    {
        private UILabel lab_activity_time;
        private UILabel lab_activity_explain;
        private UILabel lab_surplus;
        private UILabel btn_openName;
        private UILabel btn_payName;
        private UILabel lbl_linshi1;
        private UILabel lbl_linshi10;
        private UIGrid menu_grid;
        private GameObject menuTemplate;
        private Button btn_Pay;
        private Button btn_openOne;
        private GameObject btn_openOneHHHd;
        private UISprite arrow;
        private UIWidgetContainer lab_prompt;

        /// <summary>
        /// Also the number of wheel slots, so each slot spans 360 / 10 = 36 degrees.
        /// </summary>
        private const int ITEM_NUM = 10; // 十连抽的数量
        /// <summary>
        /// 3240 = 9 full turns, spun before the arrow lands on the target slot.
        /// </summary>
        private const int TURN_ROTATION = 3240;
        /// <summary>
        /// Maps a roulette id to its tab toggle; it is filled once in initMenu, and Dictionary.Add
        /// throws if infoList holds a duplicate id.
        /// </summary>
        private Dictionary<uint, UIToggle> toggleDic = new Dictionary<uint, UIToggle>();

        private UIGrid logGrid;
        private GameObject logTemplate;
        /// <summary>
        /// Holds the four reusable log rows built in initLogItem and refilled by UpdateLog.
        /// </summary>
        List<RouletteRewardLogItem> logItemList = new List<RouletteRewardLogItem>();

        /// <summary>
        /// True only between TurnToIndex and OnRotationEnd; the snap path never sets it.
        /// </summary>
        private bool isPlaying;

        private PLuckyRoulette _pvo;
        private PLuckyRoulette pvo
        {
            get { return _pvo; }
            // The setter also writes the mode's currRouletteVO, so the mode sees the tab the view
            // has selected.
            set
            {
                _pvo = value;
                Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO = _pvo;
            }
        }
        private UIToggle ckb_jumpanima;
        public UIToggle Ckb_jumpanima
        {
            get { return ckb_jumpanima; }
        }
        public override string url
        {
            get
            {
                return "UI/GiftLuckyRoulette/GiftLuckyRoulette.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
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
        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            // Closing is refused during a spin, so the view is not torn down before OnRotationEnd
            // runs.
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject e)
            {
                // 抽奖过程中，不能关闭界面
                if (isPlaying) return;
                CloseView();
            };

            menu_grid = this.FindInChild<UIGrid>("menu_grid");
            menuTemplate = FindChild("menu_grid/btn_menu");
            arrow = this.FindInChild<UISprite>("arrow");

            lab_activity_time = this.FindInChild<UILabel>("right_bottom/lab_activity_time");
            lab_activity_explain = this.FindInChild<UILabel>("right_bottom/lab_activity_explain");
            btn_Pay = this.FindInChild<Button>("btn_Pay");
            btn_payName = this.FindInChild<UILabel>("btn_Pay/label");

            btn_openOne = this.FindInChild<Button>("btn_openOne");
            btn_openName = this.FindInChild<UILabel>("btn_openOne/label");
            btn_openOneHHHd = FindChild("btn_openOne/hhhd");

            lab_surplus = this.FindInChild<UILabel>("lab_surplus");

            logGrid = this.FindInChild<UIGrid>("right_up/logGrid");
            logTemplate = FindChild("right_up/logGrid/logItem");
            lbl_linshi1 = this.FindInChild<UILabel>("1_lsxiaohao");
            // Both cost labels start hidden; updateSurplusLab shows them only for type 4
            // roulettes.
            lbl_linshi1.gameObject.SetActive(false);
            lbl_linshi10 = this.FindInChild<UILabel>("10_lsxiaohao");
            lbl_linshi10.gameObject.SetActive(false);
            lab_prompt = this.FindInChild<UIWidgetContainer>("lab_prompt");
            lab_prompt.onClick = OnShowPrompt;

            btn_openOne.onClick = OnTurn;
            btn_Pay.onClick = Pay;

            // Every label is looked up before this call, because selecting the default tab can run
            // SelectActivity, which writes to those labels.
            initMenu();

            initLogItem();
            // Flushes any rewards already waiting in the mode's rewardList into the log.
            AddRewardListLog();

            ckb_jumpanima = this.FindInChild<UIToggle>("ckb_jumpanima");
            ckb_jumpanima.onStateChange = JumpAnima;
            // The toggle is hooked before its value is set, so restoring the stored choice also
            // passes through JumpAnima.
            ckb_jumpanima.value = Singleton<GiftLuckyRouletteMode>.Instance.IsJumpAnima;
        }
        private void JumpAnima(bool state)
        {
            Singleton<GiftLuckyRouletteMode>.Instance.IsJumpAnima = state;
        }
        private void initLogItem()
        {
            RouletteRewardLogItem tempLogItem;
            GameObject itemObj;

            // Builds exactly four rows, matching the fixed loop in UpdateLog.
            for (int i = 0; i < 4; i++)
            {
                tempLogItem = new RouletteRewardLogItem();
                itemObj = NGUITools.AddChild(logGrid.gameObject, logTemplate);
                itemObj.SetActive(true);
                tempLogItem.buildView(itemObj);

                logItemList.Add(tempLogItem);
            }

            logGrid.Reposition();
        }

        protected override void HandleAfterOpenView()
        {
            // Subscribed here and removed in HandleBeforeCloseView, so a closed view receives no
            // more updates.
            Singleton<GiftLuckyRouletteMode>.Instance.dataUpdatedWithParam += OnDataUpdateParam;

            GiftLuckyRouletteGetLog();

            // The view stays hidden until the first log reply (code 5) makes it visible again and
            // closes the waiting view.
            gameObject.SetActive(false);
            Singleton<WaitingView>.Instance.OpenView(true);
            // Requests the log again every 2 seconds with a very large repeat count;
            // HandleBeforeCloseView cancels it by method name.
            vp_Timer.In(2f, GiftLuckyRouletteGetLog, 100000000);
        }

        private void GiftLuckyRouletteGetLog()
        {
            // Polling is skipped while the arrow spins, so log refreshes wait until the spin ends.
            if (isPlaying) return;

            Singleton<GiftLuckyRouletteControl>.Instance.GetLog();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GiftLuckyRouletteMode>.Instance.dataUpdatedWithParam -= OnDataUpdateParam;

            Singleton<GiftLuckyRouletteMode>.Instance.StopRandomLogInterval();

            vp_Timer.CancelAll("GiftLuckyRouletteGetLog");
        }
        //==============================================

        // 处理后台入栈数据
        private void OnDataUpdateParam(object sender, int code, object param)
        {
            // Code 1002 refreshes the draw counts, 1003 handles a draw result, 1004 refreshes the
            // reward log, 5 fills the log rows, and 6 asks for the log again.
            switch (code)
            {
                case 1002:
                    updateSurplusLab();
                    break;
                case 1003:
                    // A result that arrives during a spin is only added to the log; it never
                    // starts a second spin.
                    if (isPlaying)
                    {
                        AddRewardListLog();
                        return;
                    }

                    GiftLuckyRouletteOpenMsg_29_36 rewardVO = Singleton<GiftLuckyRouletteMode>.Instance.GetNextReward();
                    // When the result belongs to another roulette, its tab is selected first, so
                    // the wheel shows that roulette's rewards.
                    if (rewardVO.id != pvo.id)
                    {
                        toggleDic[rewardVO.id].value = true;
                    }

                    // The arrow's target slot is the position of the matching goods id and count
                    // in the roulette's reward list.
                    int rewardIndex = Singleton<GiftLuckyRouletteMode>.Instance.getRewardIndexById(pvo, rewardVO.goodsid, rewardVO.num);
                    if (Ckb_jumpanima.value)
                    {
                        // Snaps the arrow straight to the slot: for index 3 the rotation is -(36 ×
                        // 3) = -108 degrees. OnRotationEnd is then called directly.
                        const float redemption = 360f / ITEM_NUM;
                        float CC = redemption*rewardIndex;
                        arrow.transform.localRotation = Quaternion.Euler(0,0,-CC);
                        this.OnRotationEnd();
                    }
                    else
                    {
                        TurnToIndex(rewardIndex);
                    }
                    // Logs any rewards still left in the mode's rewardList and clears it.
                    AddRewardListLog();
                    break;
                case 1004:
                    UpdateRewardLog();
                    break;
                case 5:
                    // Only the first log reply after opening runs this branch, because the view is
                    // active from then on.
                    if (gameObject != null && !gameObject.activeSelf)
                    {
                        gameObject.SetActive(true);
                        Singleton<WaitingView>.Instance.CloseView();
                    }
                    UpdateLog();
                    break;
                case 6:
                    GiftLuckyRouletteGetLog();

                    break;
                default:
                    break;
            }
        }


        // 更新滚动信息
        private void UpdateLog()
        {
            // If no roulette is selected or there is no log for it, the rows keep their current
            // content.
            if (pvo == null || !Singleton<GiftLuckyRouletteMode>.Instance.dicLog.ContainsKey(pvo.id))
            {
                return;
            }

            List<PLuckyRouletteLog> logList = Singleton<GiftLuckyRouletteMode>.Instance.dicLog[pvo.id];
            if (logList == null)
            {
                return;
            }

            // Shows the first four entries at most. With two entries, rows 0 and 1 are filled, and
            // rows 2 and 3 are hidden.
            for (int i = 0; i < 4; i++)
            {
                RouletteRewardLogItem tempItem = logItemList[i];

                if (i < logList.Count)
                {
                    tempItem.setInfo(logList[i]);
                    tempItem.Show();
                }
                else
                {
                    tempItem.Hide();
                }
            }
            logGrid.Reposition();
        }

        private void AddRewardListLog()
        {
            foreach (GiftLuckyRouletteOpenMsg_29_36 rewardVO in Singleton<GiftLuckyRouletteMode>.Instance.rewardList)
            {
                // Treasure rewards are logged with goodsid and num, and all others with showid and
                // shownum, the same rule OnRotationEnd applies.
                SysTrumpVo trumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(rewardVO.showid);
                if (trumpVo != null)
                {
                    Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, rewardVO.goodsid, rewardVO.num);
                }
                else
                {
                    Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, rewardVO.showid, rewardVO.shownum);
                }
            }

            UpdateRewardLog();

            // Clearing the list makes sure each pending reward is logged once.
            Singleton<GiftLuckyRouletteMode>.Instance.rewardList.Clear();
        }

        // 创建所有的菜单项
        private void initMenu()
        {
            List<PLuckyRoulette> infoList = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
            for (int i = 0; i < infoList.Count; i++)
            {
                PLuckyRoulette pvo = infoList[i];

                GameObject go = NGUITools.AddChild(menu_grid.gameObject, menuTemplate);
                UIToggle uitoggle = go.GetComponent<UIToggle>();
                uitoggle.SetActive(true);
                UILabel bgLabel = uitoggle.FindInChild<UILabel>("background/label");
                bgLabel.text = pvo.name;
                UILabel hlLabel = uitoggle.FindInChild<UILabel>("hightlight/label");
                hlLabel.text = pvo.name;
                uitoggle.onStateChange = (e =>
                {
                    if (e)
                    {
                        if (isPlaying)
                        {
                            toggleDic[this.pvo.id].value = true;
                            return;
                        }

                        SelectActivity(pvo);
                    }
                });

                toggleDic.Add(pvo.id, uitoggle);

            }

            // infoList must hold at least one roulette; the first one becomes the default tab.
            PLuckyRoulette defaultPlr = infoList[0];
            Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO = defaultPlr;
            // The mode's currRouletteVO is set directly above, because the view's own pvo changes
            // only through SelectActivity.
            toggleDic[defaultPlr.id].value = true;

            menu_grid.Reposition();
        }

        private void SelectActivity(PLuckyRoulette pvo)
        {
            // Compares references, so selecting the tab that is already selected does nothing.
            if (this.pvo == pvo) return;

            this.pvo = pvo;

            GiftLuckyRouletteGetLog();

            // When both times are zero, the roulette has no time window and shows a fixed text
            // instead of dates.
            if (pvo.startTime == 0 && pvo.endTime == 0)
            {
                lab_activity_time.text = LanguageManager.GetWord("GiftLuckyRouletteView_100");
            }
            else
            {
                lab_activity_time.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_200"), TimeUtil.GetTimeYyyymmdd2(pvo.startTime), TimeUtil.GetTimeYyyymmdd2(pvo.endTime));
            }

            lab_activity_explain.text = pvo.desc;

            updateSurplusLab();

            resetItems(pvo.reward);
        }

        // 更新剩余数量文本
        private void updateSurplusLab()
        {



            // Roulettes of any type except 4 show their remaining count. Type 4 shows free draws
            // if it has any, and otherwise either a fixed text (limit 0) or count and sum.
            if (pvo.type != 4)
            {
                lab_surplus.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_1400"), pvo.count); ;
                btn_openOneHHHd.SetActive(pvo.count != 0);
            }
            else
            {
                if (pvo.free > 0)
                {
                    lab_surplus.text = LanguageManager.GetWord("GiftLuckyRouletteView_1200") + pvo.free;
                    btn_openOneHHHd.SetActive(true);
                }
                else
                {
                    if (pvo.limit == 0)
                    {
                        lab_surplus.text = LanguageManager.GetWord("GiftLuckyRouletteView_1300");
                    }
                    else
                    {
                        lab_surplus.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_300"), pvo.count, pvo.sum);
                    }
                    btn_openOneHHHd.SetActive(false);
                }
            }

            if (pvo.type != 4)
            {
                lbl_linshi1.gameObject.SetActive(false);//原价消耗
                lbl_linshi10.gameObject.SetActive(false);//原价消耗
                // This threshold matches OnTurn, which sends a ten-draw request once count reaches
                // 10.
                if (pvo.count >= ITEM_NUM)
                {
                    btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_700");
                }
                else
                {
                    btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_800");
                }
                btn_payName.text = LanguageManager.GetWord("GiftLuckyRouletteView_900");
            }
            else
            {
                // The single-draw cost shows only when there are no free draws. The ten-draw cost
                // is price × 10, so price 20 shows 200.
                lbl_linshi1.gameObject.SetActive(pvo.free == 0);//是否免费
                lbl_linshi1.text = pvo.price.ToString();
                lbl_linshi10.gameObject.SetActive(true);
                lbl_linshi10.text = (pvo.price * ITEM_NUM).ToString();
                btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_1000"); ;
                btn_payName.text = LanguageManager.GetWord("GiftLuckyRouletteView_1100");
            }
            UpdateTabRedPoint();

        }

        private void UpdateTabRedPoint()
        {
            List<PLuckyRoulette> infoList = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
            foreach (var pvo in infoList)
            {
                UISprite tabRedPoint = toggleDic[pvo.id].FindInChild<UISprite>("tips");
                // The && binds tighter than ||, so the dot shows when a roulette that is not type
                // 4 has draws left, or when any roulette has free draws.
                NGUITools.SetActive(tabRedPoint, pvo.count > 0 && pvo.type != 4 || pvo.free != 0);
            }

        }

        // 根据奖励的数量，步长设置旋转的物品对象
        private void resetItems(List<PGoodsSimple> reward)
        {
            // Counts down from Count - 1 to 0 and puts reward i into child items/reward_i.
            // AddMissingComponent reuses the existing container when the tab is selected again.
            int rewardIndex = reward.Count;
            PGoodsSimple goodsVO;
            while (--rewardIndex > -1)
            {
                goodsVO = reward[rewardIndex];
                ItemContainer itemTemmp = NGUITools.AddMissingComponent<ItemContainer>(FindChild("items/reward_" + rewardIndex)).initContainer();
                itemTemmp.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                itemTemmp.setGoods(goodsVO.id, 0, true, 0);
                itemTemmp.SetBind(goodsVO.bind);
                itemTemmp.updateGoodsSprite(true);
                itemTemmp.setItemCount(goodsVO.count, true);
            }
        }

        // 一次抽
        private void OnTurn(GameObject go)
        {
            if (pvo == null) return;

            if (isPlaying) return; // 物品没旋转完的时候，不允许点击
            if (pvo.type != 4)
            {
                if (pvo.count == 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("GiftLuckyRouletteView_400"));
                    return;
                }
                // With 10 or more draws left, this sends a ten-draw request; otherwise it sends a
                // single draw and disables the button until OnRotationEnd.
                if (pvo.count >= ITEM_NUM)
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
                }
                else
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                    btn_openOne.isEnabled = false;
                }
            }
            else
            {
                // Both type 4 branches send the same single-draw request; the button is disabled
                // only when the player's diamonds cover the price.
                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < pvo.price)
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                    return;
                }

                Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                btn_openOne.isEnabled = false;
            }
        }

        // 转到对应的下标
        private void TurnToIndex(int index)
        {
            isPlaying = true;

            const float redemption = 360f / ITEM_NUM;
            float CC = redemption * index;

            // For index 3 the target is -(3240 + 108) = -3348 degrees: nine turns plus the slot
            // angle, eased out over 5 seconds.
            Vector3 rotation = new Vector3(0, 0, (TURN_ROTATION + CC) * -1);
            Hashtable ht = new Hashtable();
            ht.Add("time", 5f);
            ht.Add("rotation", rotation);
            ht.Add("oncomplete", new Action(OnRotationEnd));
            ht.Add("easeType", iTween.EaseType.easeOutCubic);

            iTween.RotateTo(arrow.gameObject, ht);

            SoundMgr.Instance.PlayUIAudio("3026", 0f, false);
        }

        // 转到结束
        private void OnRotationEnd()
        {
            // This runs after both the animated spin and the snap. The reward comes from the
            // mode's currReward, not from the value read in OnDataUpdateParam.
            SoundMgr.Instance.Stop("3026", false);
            isPlaying = false;
            btn_openOne.isEnabled = true;
            GiftLuckyRouletteOpenMsg_29_36 rewardVO = Singleton<GiftLuckyRouletteMode>.Instance.currReward;

            SysTrumpVo trumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(rewardVO.showid);

            // Treasure rewards open the treasure view; other rewards show the item alert and
            // request a new log.
            if (trumpVo != null)
            {
                Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, rewardVO.goodsid, rewardVO.num);
                UpdateRewardLog();
                Singleton<CommonGetTreasureView>.Instance.OpenGetTrump(trumpVo.id);
            }
            else
            {
                Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, rewardVO.showid, rewardVO.shownum);
                UpdateRewardLog();
                GiftLuckyRouletteGetLog();

                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(rewardVO.showid, rewardVO.shownum, 0, 0);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            }
        }


        // 规则
        private void OnShowPrompt(GameObject go)
        {
            if (pvo == null) return;

            if (isPlaying) return; // 物品没旋转完的时候，不允许点击

            RulesView.instance.ShowWindow(LanguageManager.GetWord("GiftLuckyRouletteView_600"), pvo.sweetPrompt);
        }

        public void UpdateRewardLog()
        {

        }

        public override void Destroy()
        {
            // Clears the id map so toggles from a destroyed view are not reused.
            toggleDic.Clear();
        }

        float lastTime;
        private void Pay(GameObject go)
        {
            // Clicks within 1.5 seconds of the last accepted click are ignored; lastTime is
            // updated only when a click gets through.
            if (Time.time - lastTime < 1.5f)
            {
                return;
            }
            if (isPlaying) return; // 物品没旋转完的时候，不允许点击
            if (pvo.type != 4)
            {
                // Roulettes of any type except 4 open UI guide 41 instead of sending a draw
                // request.
                UIGuideConst.openByUIGuideID(41);
            }
            else
            {
                Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
            }
            lastTime = Time.time;
        }
    }
}
