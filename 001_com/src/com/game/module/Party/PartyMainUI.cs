/*
 * Drives the in-party HUD. Once per second, Update rewrites the round and countdown label from
 * PartyMode's state and steps the change-time and auto-quit counters. PartyMode's data events feed
 * it new values: code 2 refreshes the firework count, code 3 starts the change-time counter, and
 * code 1 with state 0 starts a ten-second quit countdown. The fireworks button shows the remaining
 * uses and the diamond price read once in Init, and asks for confirmation before calling
 * PartyControl.UseFireworks. Handlers are attached and detached through RegisterUpdateHandler and
 * CancelUpdateHandler.
 */
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using System;
using UnityEngine;

namespace com.game.module.Party
{
    class PartyMainUI : BaseView<PartyMainUI>
    {
        private Button btn_fireworks;
        /// <summary>
        /// Remaining firework uses, taken from the last received info message and reset to 0 when
        /// the view closes.
        /// </summary>
        private int fireTimes;
        /// <summary>
        /// Diamond cost of one firework, read in Init from the first entry of the price record's
        /// diam array.
        /// </summary>
        private uint fireDiam;

        private UILabel labTime;
        private UILabel labChangeTime;
        private UILabel labQuitTime;

        private GameObject goChangeTime;
        private Button btn_quit;
        /// <summary>
        /// Seconds left on the change-time counter; set from event code 3 and lowered by one on
        /// each Update pass.
        /// </summary>
        private float changeTime;
        /// <summary>
        /// Seconds left before the view leaves the copy by itself; 0 means no countdown is running.
        /// </summary>
        private int quitTime;
        /// <summary>
        /// Time.time at which the next once-per-second Update pass may run.
        /// </summary>
        private float nextTime;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            SysPriceVo pData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4510);
            uint[] money = pData.diam;
            fireDiam = money[0];

            btn_fireworks = FindInChild<Button>("topright/btn_fireworks");
            btn_fireworks.onClick = OnFireworks;
            UISprite icon = FindInChild<UISprite>("topright/btn_fireworks/icon");
            icon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            icon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(400042).icon.ToString();

            labTime = FindInChild<UILabel>("topright/time");
            goChangeTime = FindChild("changeTime");
            labChangeTime = FindInChild<UILabel>("changeTime/time");
            labQuitTime = FindInChild<UILabel>("quitTime");
            btn_quit = FindInChild<Button>("quitTime/btn_quit");
            btn_quit.onClick = OnQuit;
        }

        private void OnQuit(GameObject obj)
        {
            CopyMode.Instance.ApplyQuitCopy(false, (uint)0, 0, 0);
        }

        public override void Update()
        {
            // nextTime limits the body to one pass per second, so each counter below steps by
            // exactly one per pass.
            if (gameObject.activeInHierarchy && Time.time > nextTime)
            {
                nextTime = Time.time + 1;

                if (PartyMode.Instance.State != null)
                {
                    if (PartyMode.Instance.State.state == 1)
                        labTime.text = string.Format(LanguageManager.GetWord("PartyMainUI_100"), PartyMode.Instance.State.round, TimeUtil.GetCountdown((int)PartyMode.Instance.Countdown));
                    else if (PartyMode.Instance.State.state == 2)
                    {
                        if (PartyMode.Instance.State.round == 15)//如果最后一轮的祝福轮，则去掉当前轮数
                            labTime.text = string.Format(LanguageManager.GetWord("PartyMainUI_200"), PartyMode.Instance.State.round, TimeUtil.GetCountdown((int)PartyMode.Instance.Countdown));
                        else
                            labTime.text = string.Format(LanguageManager.GetWord("PartyMainUI_300"), PartyMode.Instance.State.round, TimeUtil.GetCountdown((int)PartyMode.Instance.Countdown));
                    }
                    else
                        labTime.text = LanguageManager.GetWord("PartyMainUI_400");
                }
                // Visibility is set before the decrement, so a counter of 3 shows 2, 1 and 0 on
                // three passes and the box only hides on the fourth.
                goChangeTime.SetActive(changeTime > 0);
                if (changeTime > 0)
                {
                    changeTime -= 1;
                    labChangeTime.text = changeTime + "";
                }
                NGUITools.SetActive(labQuitTime, quitTime > 0);
                if (quitTime > 0)
                {
                    // The label shows the value before the decrement; starting from 10 it shows 10
                    // down to 1, and the pass that drops it to 0 quits at once.
                    labQuitTime.text = string.Format(LanguageManager.GetWord("PartyMainUI_500"), quitTime);
                    quitTime--;
                    if (quitTime <= 0)
                        OnQuit(null);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            quitTime = 0;
            // The HUD is active only on the party map; this must run before SetFireworksTimesSt,
            // whose activeInHierarchy check skips the refresh while the HUD is hidden.
            this.gameObject.SetActive(MapParser.Instance.IsPartyMap);
            SetFireworksTimesSt();
        }
        /// <summary>
        /// 设置焰火信息
        /// </summary>
        private void SetFireworksTimesSt()
        {
            if (btn_fireworks != null && btn_fireworks.gameObject.activeInHierarchy)
            {
                PartyMode marryMode = PartyMode.Instance;
                Proto.BallFireworksInfoMsg_94_3 marry = marryMode.MarryFireworksInfoMsg;
                // With no info message yet, fireTimes keeps its last value, which is 0 after a
                // close.
                if (marry != null)
                    fireTimes = marry.totalTimes - marry.useTimes;
                NGUITools.FindInChild<UILabel>(btn_fireworks.gameObject, "times").text = fireTimes.ToString();
                NGUITools.FindInChild<UILabel>(btn_fireworks.gameObject, "price").text = fireDiam.ToString();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            fireTimes = 0;
        }

        #region 逻辑数据
        public override void CancelUpdateHandler()
        {
            PartyMode.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
        }

        public override void RegisterUpdateHandler()
        {
            PartyMode.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
        }

        void UpdatedDataWithParam(System.Object sender, int code, object param)
        {
            if (code == 2)
            {
                SetFireworksTimesSt();
            }
            else if (code == 3)
            {
                // The payload is the boxed int passed by PartyMode.UpdateChangeTime; a payload of
                // any other type would throw here.
                changeTime = (int)param;
            }
            else if (code == 1 && PartyMode.Instance.State.state == 0)
            {
                // State is non-null here because PartyMode.UpdateState stores the message before
                // raising code 1; state 0 is the value IsStart reports as not started, and it
                // starts the ten-second auto-quit.
                quitTime = 10;
            }
        }
        #endregion

        #region 点击事件
        /// <summary>
        /// 施放焰火
        /// </summary>
        public void OnFireworks(GameObject obj)
        {
            // Checked before any dialog, so no confirmation appears when no uses remain.
            if (fireTimes <= 0)//若剩余焰火为0
            {
                MessageManager.Show(LanguageManager.GetWord("MarryMainUI_400"));//焰火已用完
                return;
            }
            // The price is wrapped in an NGUI colour tag so it stands out inside the message;
            // UseFireworks is only called if the player confirms.
            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("MarryMainUI_500"), string.Format("[FED600]{0}[-]", fireDiam + LanguageManager.GetWord("MarryMainUI_600"))), "Fireworks", delegate
            {
                PartyControl.Instance.UseFireworks();
            });
        }

        #endregion
    }
}
