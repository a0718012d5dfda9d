/*
 * Handles the client side of the camp message module 115. NetListener registers one callback per
 * response command on AppNet.main. Each callback reads its message from the packet's memory stream
 * and hands the result to the CampMode singleton, which owns the camp state. The Send methods
 * build requests through Module_115 and send them on AppNet.gameNet. Requests 115_1, 115_2 and
 * 115_4 open a waiting view after sending, and their response handlers close it, so each of those
 * requests relies on its reply to clear the wait.
 */
namespace Com.Game.Module.Camp
{
    using com.game;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.net;
    using com.net.interfaces;
    using Com.Game.Module.Waiting;
    using Proto;

    internal class CampControl : BaseControl<CampControl>
    {
        protected override void NetListener()
        {
            base.NetListener();
            // Each command id is built as module then sub-command: the high byte 0x73 is 115 and
            // the low byte matches the handler suffix. For example, 0x7315 maps to Fun_115_21 and
            // 0x731e to Fun_115_30.
            AppNet.main.addCMD(0x7301, new NetMsgCallback(this.Fun_115_1));
            AppNet.main.addCMD(0x7302, new NetMsgCallback(this.Fun_115_2));
            AppNet.main.addCMD(0x7303, new NetMsgCallback(this.Fun_115_3));
            AppNet.main.addCMD(0x7304, new NetMsgCallback(this.Fun_115_4));
            AppNet.main.addCMD(0x7305, new NetMsgCallback(this.Fun_115_5));
            AppNet.main.addCMD(0x7306, new NetMsgCallback(this.Fun_115_6));
            AppNet.main.addCMD(0x7308, new NetMsgCallback(this.Fun_115_8));
            AppNet.main.addCMD(0x7309, new NetMsgCallback(this.Fun_115_9));
            AppNet.main.addCMD(0x7315, new NetMsgCallback(this.Fun_115_21));
            AppNet.main.addCMD(0x7316, new NetMsgCallback(this.Fun_115_22));
            AppNet.main.addCMD(0x7317, new NetMsgCallback(this.Fun_115_23));
            AppNet.main.addCMD(0x731e, new NetMsgCallback(this.Fun_115_30));
        }

        private void Fun_115_1(INetData data)
        {
            CampInfoMsg_115_1 msg = new CampInfoMsg_115_1();
            msg.read(data.GetMemoryStream());
            // The model is updated before the waiting view opened by Send115_1 is closed.
            Singleton<CampMode>.Instance.UpdateCampInfo(msg);
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_115_2(INetData data)
        {
            CampSelectMsg_115_2 _msg = new CampSelectMsg_115_2();
            _msg.read(data.GetMemoryStream());
            // A nonzero code shows an error and leaves the selection unchanged; zero updates the
            // model with no message data.
            if (_msg.code != 0)
            {
                ErrorCodeManager.ShowError(_msg.code);
            }
            else
            {
                Singleton<CampMode>.Instance.UpdateCampSelect();
            }
            // Runs on both the error and the success path, so the waiting view opened by Send115_2
            // is always cleared once a reply arrives.
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_115_21(INetData data)
        {
            CampKitchenInfoMsg_115_21 msg = new CampKitchenInfoMsg_115_21();
            msg.read(data.GetMemoryStream());
            // No waiting view is involved here; CampDescView requests this data every 10 seconds
            // and listens to CampMode for the refresh.
            Singleton<CampMode>.Instance.UpdateCampWarInfo(msg);
        }

        private void Fun_115_22(INetData data)
        {
            CampKitchenCollectMsg_115_22 msg = new CampKitchenCollectMsg_115_22();
            msg.read(data.GetMemoryStream());
            // A flag of 0 picks the CampControl_100 text and any other flag picks CampControl_200.
            // Both texts show num and credit, and the model is updated on either path.
            if (msg.flag == 0)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("CampControl_100"), msg.num, msg.credit),MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("CampControl_200"), msg.num, msg.credit), MessageManager.ShowType.NORMAL);
            }
            Singleton<CampMode>.Instance.UpdateCampKitchenCollect(msg);
        }

        private void Fun_115_23(INetData data)
        {
            CampKitchenDoubleMsg_115_23 msg = new CampKitchenDoubleMsg_115_23();
            msg.read(data.GetMemoryStream());
            // Only the time field of the reply is passed to the model.
            Singleton<CampMode>.Instance.UpdateCampKitchenDoubleTime(msg.time);
        }

        private void Fun_115_3(INetData data)
        {
            CampUpdateMsg_115_3 msg = new CampUpdateMsg_115_3();
            msg.read(data.GetMemoryStream());
            Singleton<CampMode>.Instance.UpdateChangeCamp(msg);
        }

        private void Fun_115_30(INetData data)
        {
            CampTicketMsg_115_30 msg = new CampTicketMsg_115_30();
            msg.read(data.GetMemoryStream());
            // Only num is forwarded; CampDescView shows it as its ticket count after a code-30
            // update.
            Singleton<CampMode>.Instance.UpdateCampTicke(msg.num);
        }

        private void Fun_115_4(INetData data)
        {
            CampRankMsg_115_4 msg = new CampRankMsg_115_4();
            msg.read(data.GetMemoryStream());
            // Same pattern as Fun_115_1: update the model, then close the waiting view opened by
            // Send115_4.
            Singleton<CampMode>.Instance.UpdateCampRank(msg);
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_115_5(INetData data)
        {
            CampModifyNoteMsg_115_5 msg = new CampModifyNoteMsg_115_5();
            msg.read(data.GetMemoryStream());
            // Only a nonzero code gives visible feedback; a success reply updates no model state
            // here.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_115_6(INetData data)
        {
            CampScoreInfoMsg_115_6 msg = new CampScoreInfoMsg_115_6();
            msg.read(data.GetMemoryStream());
            Singleton<CampMode>.Instance.UpdateCampScore(msg);
        }

        private void Fun_115_8(INetData data)
        {
            CampCreditRankMsg_115_8 msg = new CampCreditRankMsg_115_8();
            msg.read(data.GetMemoryStream());
            Singleton<CampMode>.Instance.UpdateCampCreditRank(msg);
        }

        private void Fun_115_9(INetData data)
        {
            CampLastResultMsg_115_9 msg = new CampLastResultMsg_115_9();
            msg.read(data.GetMemoryStream());
            Singleton<CampMode>.Instance.UpdateLastWeek(msg);
        }

        public void Send115_1()
        {
            // Opening the waiting view after send means a reply that never arrives leaves it open,
            // because only Fun_115_1 closes it.
            var ms = Module_115.write_115_1();
            AppNet.gameNet.send(ms);
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }

        public void Send115_2(byte camp)
        {
            // The chosen camp is written into the request as one byte; the reply comes back
            // through Fun_115_2.
            var ms = Module_115.write_115_2(camp);
            AppNet.gameNet.send(ms);
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }

        public void Send115_21()
        {
            var ms = Module_115.write_115_21();
            AppNet.gameNet.send(ms);
        }

        public void Send115_22(byte type)
        {
            var ms = Module_115.write_115_22(type);
            AppNet.gameNet.send(ms);
        }

        public void Send115_3()
        {
            var ms = Module_115.write_115_3();
            AppNet.gameNet.send(ms);
        }

        public void Send115_30()
        {
            var ms = Module_115.write_115_30();
            AppNet.gameNet.send(ms);
        }

        public void Send115_4()
        {
            var ms = Module_115.write_115_4();
            AppNet.gameNet.send(ms);
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }

        public void Send115_5(string txt)
        {
            var ms = Module_115.write_115_5(txt);
            AppNet.gameNet.send(ms);
        }

        public void Send115_6()
        {
            var ms = Module_115.write_115_6();
            AppNet.gameNet.send(ms);
        }

        public void Send115_7()
        {
            // Sent from CampChangeView only after the player confirms the camp-change alert.
            var ms = Module_115.write_115_7();
            AppNet.gameNet.send(ms);
        }

        public void Send115_8()
        {
            var ms = Module_115.write_115_8();
            AppNet.gameNet.send(ms);
        }

        public void Send115_9()
        {
            var ms = Module_115.write_115_9();
            AppNet.gameNet.send(ms);
        }
    }
}
