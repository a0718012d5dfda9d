/*
 * Drives the in-map wedding HUD: it finds its widgets in Init, refreshes them when the view opens,
 * and then follows MarryMode through the dataUpdated and dataUpdatedWithParam events. Update runs
 * about once per second. Each pass shows the map's remaining time and, in wedding state 4, counts
 * down to an automatic quit from the copy. The fireworks and sprinkle buttons read slots 0 and 1
 * of MarryFireworksInfoMsg into cached counts, prices and price types. Their confirm dialogs send
 * UseFireworks(1) or UseFireworks(2), and the server's reply comes back through
 * DataUpdateWithParam to update the matching button.
 */
using System.Collections.Generic;
using Com.Game.Module;
using com.game.cmd;
using com.game.data;
using com.game.data;
using com.game.Public.Confirm;
using com.game.module.login;
using com.game.Public.Message;
using Proto;
using UnityEngine;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.module.copy;
using com.game.module.map;
using Com.Game.Module.Copy;
using com.game.utils;
using com.game.vo;

namespace com.game.module.marry
{
    public class MarryMainUI : BaseView<MarryMainUI>
    {
        #region Init

        /// <summary>
        /// Heat thresholds taken from MarryMode in Init. The hot-update handler walks them in order
        /// to find the next target above the current heat.
        /// </summary>
        List<SysLoveWedding> MarryHotVO;

        UIToggle tab_Marry;
        UIToggle tab_Desc;

        GameObject Marry;
        GameObject Desc;

        //结婚界面的一些数据
        UILabel marryStare;
        public UILabel marryGold;
        UILabel hotStare;
        public UILabel HotNum;
        public UISlider HotSli;
        
        //婚宴结光按钮
        Button btn_wedding;
        /// <summary>
        /// Suffix-free fields cache list slot 0 for the fireworks button; fields ending in 1 cache
        /// list slot 1 for the sprinkle button.
        /// </summary>
        int fireTimes, fireTimes1;
        uint fireDiam, fireDiam1;
        byte priceType, priceType1;
        //烟火按钮
        Button btn_fireworks;
        //糖果按钮
        Button btn_sprinkle;
        uint sprinkleDiam;
        //退出倒计时
        int quitTime;
        /// <summary>
        /// Set once the auto-quit request has been sent, so the countdown does not call
        /// ApplyQuitCopy again on later ticks.
        /// </summary>
        bool quit;
        UILabel labTime;
        UILabel labQuitTime;
        private Button btnLeft;
        private GameObject panel;
        /// <summary>
        /// Uses Time.realtimeSinceStartup, so the sprinkle cooldown ignores Time.timeScale. It is
        /// set only when a sprinkle is confirmed.
        /// </summary>
        private float nextSprinkleTime = 0;
        private const byte ST_CD = 1;  //撒糖间隔时间

        protected override void Init()
        {
            MarryHotVO = Singleton<MarryMode>.Instance.MarryHotVO;
            // The pause button only quits the copy after the player confirms the alert.
            FindInChild<Button>("topright/btn_zanting").onClick = delegate
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMainUI_100"), "OK_CANCEL", delegate
                {
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                }, NGUIText.Alignment.Automatic);
            };

            btnLeft = FindInChild<Button>("container/btnLeft");
            btnLeft.onClick = FunctionMenuSwitch;
            panel = FindChild("container/panel");

            Marry = FindChild("container/panel/team");
            Desc = FindChild("container/panel/fireworks");

            marryStare = FindInChild<UILabel>("container/panel/team/wedding");
            marryGold = FindInChild<UILabel>("container/panel/team/gold");
            HotNum = FindInChild<UILabel>("container/panel/team/hot/num");
            HotSli = FindInChild<UISlider>("container/panel/team/hot/sli_lvl"); 
            hotStare = FindInChild<UILabel>("container/panel/team/joyful");

            btn_wedding = FindInChild<Button>("topright/btn_wedding");
            btn_wedding.onClick = OnWedding;
            btn_fireworks = FindInChild<Button>("container/panel/team/btn_fireworks");
            btn_fireworks.onClick = OnFireworks;
            var icon = FindInChild<UISprite>("container/panel/team/btn_fireworks/icon");
            icon.SetItemIcon(400193);
            btn_sprinkle = FindInChild<Button>("container/panel/team/btn_sprinkle");
            btn_sprinkle.onClick = OnFireworks1;
            icon = FindInChild<UISprite>("container/panel/team/btn_sprinkle/icon");
            icon.SetItemIcon(400194);
            labTime = FindInChild<UILabel>("topright/time");
            labQuitTime = FindInChild<UILabel>("quitTime");
            tab_Marry = FindInChild<UIToggle>("container/panel/btn_Marry");
            tab_Desc = FindInChild<UIToggle>("container/panel/btn_Desc");
            // Both tabs share one handler, so it runs when either toggle changes state, including
            // the one being switched off.
            tab_Marry.onStateChange = tab_Desc.onStateChange = OnChangeTips;
        }
        bool isOpen = true;
        private void FunctionMenuSwitch(GameObject go)
        {
            // Each click flips the state and turns the arrow by 180 degrees, so the arrow's
            // direction stays in step with isOpen.
            this.isOpen = !this.isOpen;
            Vector3 pos = panel.transform.localPosition;
            this.btnLeft.transform.Rotate(new Vector3(0f,0f,180f));
            if (isOpen)
            {
                pos.x = 0;
            }
            else
            {
                // Tweens the panel 263 units to the left over 0.2 seconds to slide it away; x = 0
                // brings it back.
                pos.x = -263;
            }
            TweenPosition.Begin(panel, 0.2f, pos);
        }

        void OnChangeTips(bool state)
        {
            // Reads the toggles' current values instead of the state argument. If neither toggle
            // is on, both pages keep their current visibility.
            if (tab_Marry.value)
            {
                Marry.SetActive(true);
                Desc.SetActive(false);
            }
            else if (tab_Desc.value)
            {
                Marry.SetActive(false);
                Desc.SetActive(true);
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        float nextUpTime;

        public override void Update()
        {
            if (gameObject.activeInHierarchy)
            {
                //主界面右上角时间显示
                if (Time.time > nextUpTime)
                {
                    // Throttles the body to one pass per second of Time.time. quitTime therefore
                    // drops by one per second, not per frame.
                    nextUpTime = Time.time + 1;
                    int tiemLeft = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
                    if (tiemLeft < 0)
                    {
                        // Clamped so the label reads 00:00 after the map's end timestamp instead
                        // of a negative time.
                        tiemLeft = 0;
                    }
                    labTime.text = TimeUtil.GetTimeMmss(tiemLeft);
                    //婚宴取消倒计时显示      
                    if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg != null&&
                        Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 4)
                    {                     
                        NGUITools.SetActive(labQuitTime, true);
                        labQuitTime.text = quitTime + LanguageManager.GetWord("MarryMainUI_200");
                        // With quitTime reset to 3 on open, successive ticks show 3, 2, 1 and then
                        // 0. On the tick that shows 0, quit becomes true and the copy is left
                        // once; later ticks keep showing 0 without calling again.
                        if (quitTime > 0)
                        {
                            quit = false;
                            --quitTime;
                        }
                        else if (!quit)
                        {
                            quit = true;
                            Singleton<CopyMode>.Instance.ApplyQuitCopy();
                        }

                    }                
                    // HotTime is a server timestamp, and 0 means no heat period is running. When
                    // it runs out, the label switches text and HotTime is cleared, so this branch
                    // stops running.
                    if (Singleton<MarryMode>.Instance.HotTime!=0)
                    {
                        int hotTime = Singleton<MarryMode>.Instance.HotTime - ServerTime.Instance.Timestamp;
                        if (hotTime <= 0)
                        {
                            hotStare.text = LanguageManager.GetWord("MarryMainUI_1500");
                            Singleton<MarryMode>.Instance.HotTime = 0;
                            // Ends this Update pass early; as this is the last step of the tick,
                            // nothing else is skipped.
                            return;
                        }
                        hotStare.text = LanguageManager.GetWord("MarryMainUI_1600");
                    }
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Resets the auto-quit countdown and hides its label on every open, so a new wedding
            // state 4 counts from 3 again.
            quitTime = 3;
            NGUITools.SetActive(labQuitTime, false);
            // The view only stays active on a marry map. This must come before the two refreshes
            // below, because they skip buttons that are not active in the hierarchy.
            gameObject.SetActive(MapParser.Instance.IsMarryMap);
            // Only the two players whose ids match MarryIdA or MarryIdB see the wedding button.
            btn_wedding.SetActive((MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdA || MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdB));
            SetFireworksTimesSt();
            SetSprinkleTimeSt();
            marryGold.text = Singleton<MarryMode>.Instance.Gold.ToString();
            UpdateWeeding();
        }

        void UpdateWeeding()
        {
            // States 1 to 4 each set the status text. Only states 2 and 3 also relabel the wedding
            // button. Any other state, or a null message, leaves everything as it was.
            if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg != null)
            {
                if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2)
                {
                    btn_wedding.FindInChild<UILabel>("times").text = LanguageManager.GetWord("MarryMainUI_1100");
                    marryStare.text = LanguageManager.GetWord("MarryMainUI_1700");
                }
                else if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 1)
                {
                    marryStare.text = LanguageManager.GetWord("MarryMainUI_1800");
                }
                else if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3)
                {
                    btn_wedding.FindInChild<UILabel>("times").text = LanguageManager.GetWord("MarryMainUI_1200");
                    marryStare.text = LanguageManager.GetWord("MarryMainUI_1900");
                }
                else if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 4)
                {
                    marryStare.text = LanguageManager.GetWord("MarryMainUI_2000");
                }
            }
        }
        //烟花使用次数及价格
        void SetFireworksTimesSt()
        {
            // Skipped when the button is inactive or no fireworks info has arrived, and the cached
            // count and price then keep their old values. The method reads list[0], so the message
            // must hold at least one entry.
            if (btn_fireworks != null && btn_fireworks.gameObject.activeInHierarchy)
            {
                var fireworksMsg = Singleton<MarryMode>.Instance.MarryFireworksInfoMsg;
                if (fireworksMsg != null)
                {
                    // The count left is the total minus the used count; for example, 5 total and 2
                    // used shows 2.
                    fireTimes = fireworksMsg.list[0].totalTimes - fireworksMsg.list[0].useTimes;
                    fireDiam = fireworksMsg.list[0].price;
                    btn_fireworks.gameObject.FindInChild<UILabel>("times").text = fireTimes.ToString();
                    btn_fireworks.gameObject.FindInChild<UILabel>("price").text = fireworksMsg.list[0].price.ToString();
                    priceType = fireworksMsg.list[0].priceType;
                    // Gold prices get one currency icon, and both diamond kinds share the other.
                    // Any other price type leaves the icon unchanged.
                    switch (fireworksMsg.list[0].priceType)
                    {
                        case (byte)com.game.Mgr.ENUM_BUY_TYPE.BY_GOLD:
                            btn_fireworks.gameObject.FindInChild<UISprite>("sp").SetItemIcon(900001);
                            break;
                        case (byte)com.game.Mgr.ENUM_BUY_TYPE.BIND_DIAMOND:
                        case (byte)com.game.Mgr.ENUM_BUY_TYPE.GIFT_DIAMOND:

                            btn_fireworks.gameObject.FindInChild<UISprite>("sp").SetItemIcon(900002);
                            break;
                    }
                }
            }
        }

        void SetSprinkleTimeSt()
        {
            if (btn_sprinkle != null && btn_sprinkle.gameObject.activeInHierarchy)
            {
                var fireworksMsg = Singleton<MarryMode>.Instance.MarryFireworksInfoMsg;
                if (fireworksMsg != null)
                {
                    // Same as the fireworks refresh but for slot 1, so the list must hold at least
                    // two entries.
                    fireTimes1 = fireworksMsg.list[1].totalTimes - fireworksMsg.list[1].useTimes;
                    fireDiam1 = fireworksMsg.list[1].price;
                    btn_sprinkle.gameObject.FindInChild<UILabel>("times").text = fireTimes1.ToString();
                    btn_sprinkle.gameObject.FindInChild<UILabel>("price").text = fireworksMsg.list[1].price.ToString();
                    priceType1 = fireworksMsg.list[1].priceType;
                    switch (fireworksMsg.list[1].priceType)
                    {
                        case (byte)com.game.Mgr.ENUM_BUY_TYPE.BY_GOLD:
                            btn_sprinkle.gameObject.FindInChild<UISprite>("sp").SetItemIcon(900001);
                            break;
                        case (byte)com.game.Mgr.ENUM_BUY_TYPE.BIND_DIAMOND:
                        case (byte)com.game.Mgr.ENUM_BUY_TYPE.GIFT_DIAMOND:

                            btn_sprinkle.gameObject.FindInChild<UISprite>("sp").SetItemIcon(900002);
                            break;
                    }
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Only the fireworks count is cleared. A click before the next refresh sets it again
            // takes the "none left" branch.
            fireTimes = 0;
        }

        public override void CancelUpdateHandler()
        {
            // Must mirror RegisterUpdateHandler exactly, or handlers pile up on the MarryMode
            // singleton and run once per extra registration.
            Singleton<MarryMode>.Instance.dataUpdated -= UpdatedData;
            Singleton<MarryMode>.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += UpdatedData;
            Singleton<MarryMode>.Instance.dataUpdatedWithParam += DataUpdateWithParam;
        }

        void UpdatedData(object sender, int code)
        {
            // A change in the remaining count re-reads both button slots. A wedding content update
            // rechecks who may see the wedding button and refreshes the status text.
            if (code == (int)MarryModeEnum.ON_XIQIURE_LEFT_TIEM_UPDATE)
            {
                SetFireworksTimesSt();
                SetSprinkleTimeSt();
            }
            else if (code == (int)MarryModeEnum.ON_XIQIURE_CONTENT_UPDATE)  //婚宴内容更新  
            {
                btn_wedding.SetActive((MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdA || MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdB));
                UpdateWeeding();
            }
        }
        // 烟花使用代价反馈
        void DataUpdateWithParam(object sender, int code, object Param)
        {
            // Ignores events raised by any sender other than the MarryMode singleton. The three
            // codes below are checked independently.
            if (sender == Singleton<MarryMode>.Instance)
            {
                if (code == (int)MarryModeEnum.ON_XIQIURE_FIREWORK_UPDATE)          //烟花使用次数反馈
                {
                    var orderWork = (Proto.MarryUseFireworksMsg_61_32)Param;

                    if (orderWork != null)
                    {
                        // Type 1 replies go to the fireworks button, matching UseFireworks(1). Any
                        // other type goes to the sprinkle button. The count in the reply is taken
                        // from the slot's totalTimes, and the reply's price replaces the cached
                        // one.
                        if (orderWork.type == 1)
                        {
                            fireTimes = Singleton<MarryMode>.Instance.MarryFireworksInfoMsg.list[0].totalTimes - orderWork.count;
                            fireDiam = orderWork.price;
                            btn_fireworks.gameObject.FindInChild<UILabel>("times").text = fireTimes.ToString();
                            btn_fireworks.gameObject.FindInChild<UILabel>("price").text = fireDiam.ToString();
                        }
                        else
                        {
                            fireTimes1 = Singleton<MarryMode>.Instance.MarryFireworksInfoMsg.list[1].totalTimes - orderWork.count;
                            fireDiam1 = orderWork.price;
                            btn_sprinkle.gameObject.FindInChild<UILabel>("times").text = fireTimes1.ToString();
                            btn_sprinkle.gameObject.FindInChild<UILabel>("price").text = fireDiam1.ToString();
                        }
                    }
                }
                if (code == (int)Com.Game.Module.HUD.MainHUDEnum.GOLD1_UPDATE)
                {
                    // The gold label shows whatever ToString gives for Param.
                    marryGold.text = Param.ToString();
                }
                if (code == (int)MarryModeEnum.ON_XIQIURE_HOT_UPDATE)//热度数据
                {
                    uint HotV = ((Proto.MarryHotUpdateMsg_61_50)Param).hot;
                    // Tiers are checked in list order. With thresholds 100, 300 and 600, heat 250
                    // stops at i = 1 and shows "250/300" with the slider at about 0.83. Heat 700
                    // meets the top tier on the first pass and shows "700/600" with a full slider.
                    // An empty list leaves both widgets unchanged.
                    for (int i = 0; i < MarryHotVO.Count; i++)
                    {
                        if (HotV >= MarryHotVO[MarryHotVO.Count - 1].hot)
                        {
                            HotNum.text = HotV + "/" + MarryHotVO[MarryHotVO.Count - 1].hot;
                            HotSli.value = 1;
                            break;
                        }
                        if (HotV < MarryHotVO[i].hot)
                        {
                            HotNum.text = HotV + "/" + MarryHotVO[i].hot;
                            HotSli.value = (HotV) / (float)MarryHotVO[i].hot;
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        #region Handlers

        /// <summary> 婚宴模块 </summary>
        public void OnWedding(GameObject obj)
        {
            Singleton<MarryInviteView>.Instance.OpenView();
        }
        /// <summary> 禮炮操作 </summary>
        public void OnFireworks(GameObject obj)
        {
            // Uses the cached count, so the check is only as fresh as the last info refresh or
            // firework reply.
            if (fireTimes <= 0)
                MessageManager.Show(LanguageManager.GetWord("MarryMainUI_400"));
            else
                ConfirmMgr.Instance.ShowOkCancelAlert2(
                    string.Format(LanguageManager.GetWord("MarryMainUI_500"), string.Format("[FED600]{0}[-]", fireDiam + (priceType == (byte)com.game.Mgr.ENUM_BUY_TYPE.BY_GOLD ? LanguageManager.GetWord("MarryMainUI_1300") : LanguageManager.GetWord("MarryMainUI_600")))),                   
                    "Fireworks",
                    delegate
                    {
                        // The argument 1 matches the type-1 branch in DataUpdateWithParam, which
                        // updates this button from the server's reply.
                        Singleton<MarryControl>.Instance.UseFireworks(1);
                    });
        }
        /// <summary> 糖果操作 </summary>
        public void OnFireworks1(GameObject obj)
        {
            // Same flow as OnFireworks, using the slot 1 cache and the sprinkle button.
            if (fireTimes1 <= 0)
                MessageManager.Show(LanguageManager.GetWord("MarryMainUI_400"));
            else
                ConfirmMgr.Instance.ShowOkCancelAlert2(
                    string.Format(LanguageManager.GetWord("MarryMainUI_1400"), string.Format("[FED600]{0}[-]", fireDiam1 + (priceType1 == (byte)com.game.Mgr.ENUM_BUY_TYPE.BY_GOLD ? LanguageManager.GetWord("MarryMainUI_1300") : LanguageManager.GetWord("MarryMainUI_600")))),                   
                    "Fireworks",
                    delegate
                    {
                        // The reply to type 2 is handled by the non-1 branch in
                        // DataUpdateWithParam.
                        Singleton<MarryControl>.Instance.UseFireworks(2);
                    });
        }
        /// <summary> 撒糖 </summary>
        public void OnSprinkle(GameObject obj)
        {
            // Without candy price info, the player gets a message and no request is sent.
            if (Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg == null)
            {
                MessageManager.Show(LanguageManager.GetWord("MarryMainUI_700"));
                return;
            }
            // A local count that hides the fireworks field. It is worked out fresh from the candy
            // message on every click.
            int fireTimes = Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.totalTimes - Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.useTimes;//可用次数
            if (fireTimes <= 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMainUI_800"), "OK_CANCEL", null, NGUIText.Alignment.Automatic);
                return;
            }
            // Clicks during the one-second cooldown after a confirmed sprinkle are ignored without
            // any message.
            if (nextSprinkleTime > Time.realtimeSinceStartup)
            {
                return;
            }
            
            ConfirmMgr.Instance.ShowOkCancelAlert2(
                string.Format(LanguageManager.GetWord("MarryMainUI_900"), string.Format("[FED600]{0}[-]", sprinkleDiam + LanguageManager.GetWord("MarryMainUI_1000")), fireTimes),                   
                "Sprinkle",
                delegate
                {
                    // The cooldown begins when the player confirms, not when the dialog opens, so
                    // cancelling the dialog starts no cooldown.
                    nextSprinkleTime = Time.realtimeSinceStartup + ST_CD;                    
                    Singleton<MarryControl>.Instance.SprinkleCandy();
                });
        }

        #endregion
    }
}
