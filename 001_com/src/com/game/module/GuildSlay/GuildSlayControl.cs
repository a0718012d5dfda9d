/*
 * Connects the guild slay feature to the game server: it registers handlers for the thirteen
 * incoming message codes 0x6201 to 0x620d, and its public methods build requests with Module_98
 * and send them on AppNet.gameNet. Each handler decodes its payload from the data's memory stream
 * into a typed message. It then either passes that message to the GuildSlayMode singleton, shows
 * the reply's error code through ErrorCodeManager, or opens the reward view. Some requests open
 * the WaitingView overlay, and many reply handlers close it. The two paging requests read page
 * counters kept on GuildSlayMode to decide whether another page may be asked for.
 */
namespace com.game.module.GuildSlay
{
    using Com.Game.Module.Waiting;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.net;
    using com.net.interfaces;
    using PCustomDataType;
    using Proto;
    using System.Collections.Generic;
    using System.IO;
    using XLua;

    [Hotfix]
    internal class GuildSlayControl : BaseControl<GuildSlayControl>
    {
        /// <summary>
        /// In each code the high byte 0x62 is 98 and the low byte is the handler suffix, so 0x620a
        /// maps to CMD_98_10 and 0x620d to CMD_98_13.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x6201, new NetMsgCallback(this.CMD_98_1));
            AppNet.main.addCMD(0x6202, new NetMsgCallback(this.CMD_98_2));
            AppNet.main.addCMD(0x6203, new NetMsgCallback(this.CMD_98_3));
            AppNet.main.addCMD(0x6204, new NetMsgCallback(this.CMD_98_4));
            AppNet.main.addCMD(0x6205, new NetMsgCallback(this.CMD_98_5));
            AppNet.main.addCMD(0x6206, new NetMsgCallback(this.CMD_98_6));
            AppNet.main.addCMD(0x6207, new NetMsgCallback(this.CMD_98_7));
            AppNet.main.addCMD(0x6208, new NetMsgCallback(this.CMD_98_8));
            AppNet.main.addCMD(0x6209, new NetMsgCallback(this.CMD_98_9));
            AppNet.main.addCMD(0x620a, new NetMsgCallback(this.CMD_98_10));
            AppNet.main.addCMD(0x620b, new NetMsgCallback(this.CMD_98_11));
            AppNet.main.addCMD(0x620c, new NetMsgCallback(this.CMD_98_12));
            AppNet.main.addCMD(0x620d, new NetMsgCallback(this.CMD_98_13));
        }

        /// <summary>
        /// Pushed state update: it only forwards state and restTime to GuildSlayMode and does not
        /// close the waiting overlay.
        /// </summary>
        private void CMD_98_1(INetData data)
        {
            GuildSlayStateMsg_98_1 msg = new GuildSlayStateMsg_98_1();
            msg.read(data.GetMemoryStream());
            Singleton<GuildSlayMode>.Instance.OnState(msg.state, msg.restTime);
        }

        private void CMD_98_10(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GuildSlayStrenMsg_98_10 msg = new GuildSlayStrenMsg_98_10();
            msg.read(data.GetMemoryStream());
            // Only a code above zero counts as failure; zero or a negative code leaves the reply
            // with no visible effect here.
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void CMD_98_11(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GuildSlayStartBattleMsg_98_11 msg = new GuildSlayStartBattleMsg_98_11();
            msg.read(data.GetMemoryStream());
            // The mode's OnStart runs only when the code is not positive, so a failed start leaves
            // the mode untouched.
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<GuildSlayMode>.Instance.OnStart();
            }
        }

        private void CMD_98_12(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GuildSlayPersonalRankMsg_98_12 item = new GuildSlayPersonalRankMsg_98_12();
            item.read(data.GetMemoryStream());
            // The whole decoded page is handed to GuildSlayMode, which holds the Personal_Page
            // counters that GetPersonalRank reads.
            Singleton<GuildSlayMode>.Instance.OnPersonalRank(item);
        }

        private void CMD_98_13(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GuildSlayGetRewardMsg_98_13 msg = new GuildSlayGetRewardMsg_98_13();
            msg.read(data.GetMemoryStream());
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// No waiting overlay is closed here, which matches GetInfo, because GetInfo never opens
        /// one.
        /// </summary>
        private void CMD_98_2(INetData data)
        {
            GuildSlayInfoMsg_98_2 item = new GuildSlayInfoMsg_98_2();
            item.read(data.GetMemoryStream());
            Singleton<GuildSlayMode>.Instance.OnInfo(item);
        }

        private void CMD_98_3(INetData data)
        {
            GuildSlayMyRankInfoMsg_98_3 item = new GuildSlayMyRankInfoMsg_98_3();
            item.read(data.GetMemoryStream());
            Singleton<GuildSlayMode>.Instance.OnMyRank(item);
        }

        private void CMD_98_4(INetData data)
        {
            GuildSlayBossHpMsg_98_4 item = new GuildSlayBossHpMsg_98_4();
            item.read(data.GetMemoryStream());
            Singleton<GuildSlayMode>.Instance.OnBossHp(item);
        }

        /// <summary>
        /// This handler closes the overlay, but BuyRoundTimes does not open one, so the close only
        /// matters if another request left it open.
        /// </summary>
        private void CMD_98_5(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GuildSlayBuyRoundTimesMsg_98_5 msg = new GuildSlayBuyRoundTimesMsg_98_5();
            msg.read(data.GetMemoryStream());
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void CMD_98_6(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GuildSlayBattleInfoMsg_98_6 item = new GuildSlayBattleInfoMsg_98_6();
            item.read(data.GetMemoryStream());
            Singleton<GuildSlayMode>.Instance.OnBattleInfo(item);
        }

        private void CMD_98_7(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GuildSlayAttackMsg_98_7 msg = new GuildSlayAttackMsg_98_7();
            msg.read(data.GetMemoryStream());
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // The full attack reply reaches OnHurt only on success, so damage is never applied
                // from an error reply.
                Singleton<GuildSlayMode>.Instance.OnHurt(msg);
            }
        }

        private void CMD_98_8(INetData data)
        {
            GuildSlayBattleResultMsg_98_8 msg = new GuildSlayBattleResultMsg_98_8();
            msg.read(data.GetMemoryStream());
            // A battle result with an empty reward list is decoded and then dropped, so no reward
            // view opens.
            if (msg.reward.Count > 0)
            {
                Singleton<GuildSlayGetRewardView>.Instance.OpenView(msg);
            }
        }

        private void CMD_98_9(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GuildSlayRankMsg_98_9 msg = new GuildSlayRankMsg_98_9();
            msg.read(data.GetMemoryStream());
            Singleton<GuildSlayMode>.Instance.OnRank(msg);
        }

        /// <summary>
        /// Att sends the attack as a list of key-value pairs, and its reply comes back through
        /// CMD_98_7.
        /// </summary>
        public void Att(List<PKeyValue> list)
        {
            MemoryStream stream = Module_98.write_98_7(list);
            AppNet.gameNet.send(stream);
        }

        public void BuyRoundTimes()
        {
            MemoryStream stream = Module_98.write_98_5();
            AppNet.gameNet.send(stream);
        }

        public void GetBattleInfo()
        {
            // The overlay opens before the send, and CMD_98_6 closes it when the battle info
            // arrives.
            Singleton<WaitingView>.Instance.OpenView(true, null);
            MemoryStream stream = Module_98.write_98_6();
            AppNet.gameNet.send(stream);
        }

        public void GetBossHp()
        {
            MemoryStream stream = Module_98.write_98_4();
            AppNet.gameNet.send(stream);
        }

        public void GetInfo()
        {
            MemoryStream stream = Module_98.write_98_2();
            AppNet.gameNet.send(stream);
        }

        public void GetMyRankInfo()
        {
            MemoryStream stream = Module_98.write_98_3();
            AppNet.gameNet.send(stream);
        }

        public void GetPersonalRank()
        {
            // A PageSum of zero means no total is known yet, so the request goes through. For
            // example, with PageSum 3 and Page 3 nothing is sent, and with Page 2 page 3 is
            // requested.
            if (Singleton<GuildSlayMode>.Instance.Personal_PageSum > 0 && Singleton<GuildSlayMode>.Instance.Personal_Page >= Singleton<GuildSlayMode>.Instance.Personal_PageSum)
            {
                return;
            }
            // The next page number is cast to a byte, so a page counter of 255 would wrap and
            // request page 0.
            MemoryStream stream = Module_98.write_98_12((byte) (Singleton<GuildSlayMode>.Instance.Personal_Page + 1));
            AppNet.gameNet.send(stream);
            // This overlay is opened after the send, and CMD_98_12 closes it; if the guard above
            // returns early, no overlay is opened.
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }

        public void GetRankList()
        {
            // This is the same paging rule as GetPersonalRank, applied to the guild-wide Page and
            // PageSum counters.
            if (Singleton<GuildSlayMode>.Instance.PageSum > 0 && Singleton<GuildSlayMode>.Instance.Page >= Singleton<GuildSlayMode>.Instance.PageSum)
            {
                return;
            }
            MemoryStream stream = Module_98.write_98_9((byte) (Singleton<GuildSlayMode>.Instance.Page + 1));
            AppNet.gameNet.send(stream);
            // CMD_98_9 closes this overlay after it passes the page to OnRank.
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }

        public void GetReward()
        {
            // The reply to this request reaches CMD_98_13, which shows only a failure code and
            // does nothing on success.
            MemoryStream stream = Module_98.write_98_13();
            AppNet.gameNet.send(stream);
        }

        public void SendStren()
        {
            MemoryStream stream = Module_98.write_98_10();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The reply arrives in CMD_98_11, which calls OnStart only when the start succeeds.
        /// </summary>
        public void Start()
        {
            MemoryStream stream = Module_98.write_98_11();
            AppNet.gameNet.send(stream);
        }
    }
}
