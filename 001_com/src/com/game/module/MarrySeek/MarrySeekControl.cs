using Proto;
using com.game.module.test;
using com.net.interfaces;
using com.game.Public.Message;
using XLua;
using static com.game.AppNet;
using System.IO;
using Com.Game.Module.Waiting;
using com.net;



namespace com.game.module.MarrySeek
{
    #region 相亲-控制
    [Hotfix]
    internal class MarrySeekControl : BaseControl<MarrySeekControl>
    {
        protected override void NetListener()
        {
            // Commands 31489 to 31496 map to handlers 1 to 8; each reply is read with the message
            // class of the same number.
            AppNet.main.addCMD((ushort) 31489, new NetMsgCallback(this.Fun_123_1));
            AppNet.main.addCMD((ushort) 31490, new NetMsgCallback(this.Fun_123_2));
            AppNet.main.addCMD((ushort) 31491, new NetMsgCallback(this.Fun_123_3));
            AppNet.main.addCMD((ushort) 31492, new NetMsgCallback(this.Fun_123_4));
            AppNet.main.addCMD((ushort) 31493, new NetMsgCallback(this.Fun_123_5));
            AppNet.main.addCMD((ushort) 31494, new NetMsgCallback(this.Fun_123_6));
            AppNet.main.addCMD((ushort) 31495, new NetMsgCallback(this.Fun_123_7));
            AppNet.main.addCMD((ushort) 31496, new NetMsgCallback(this.Fun_123_8));
        }

        private void Fun_123_8(INetData data)
        {
            // Closes the waiting view opened by MyFollow before the reply is handled.
            Singleton<WaitingView>.Instance.CloseView();
            MarriageSeekingMyFollowMsg_123_8 message = new MarriageSeekingMyFollowMsg_123_8();
            message.read(data.GetMemoryStream());
            Singleton<MarrySeekMode>.Instance.OnMyFollow(message);
        }

        private void Fun_123_7(INetData data)
        {
            // A server push, not a reply: only marks new followers and shows a notice, the payload
            // is not read.
            Singleton<MarrySeekMode>.Instance.HasNewFans = true;
            MessageManager.Show(LanguageManager.GetWord("MarrySeekControl_600"), MessageManager.ShowType.NORMAL);
        }

        private void Fun_123_6(INetData data)
        {
            MarriageSeekingChoiceMsg_123_6 message = new MarriageSeekingChoiceMsg_123_6();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError((uint) message.code);
            }
        }

        private void Fun_123_5(INetData data)
        {
            // Closes the waiting view opened by MyHeart; an error reply that never arrives leaves
            // it open.
            Singleton<WaitingView>.Instance.CloseView();
            MarriageSeekingMyHeartbeatMsg_123_5 message = new MarriageSeekingMyHeartbeatMsg_123_5();
            message.read(data.GetMemoryStream());
            Singleton<MarrySeekMode>.Instance.OnMyHeart(message);
        }

        private void Fun_123_4(INetData data)
        {
            MarriageSeekingHeartbeatMsg_123_4 message = new MarriageSeekingHeartbeatMsg_123_4();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError((uint) message.code);
            }
            else
            {
                // On success only the local entry is changed instead of fetching the whole list
                // again.
                Singleton<MarrySeekMode>.Instance.UpDateInfo(message.id);
            }
        }

        private void Fun_123_3(INetData data)
        {
            MarriageSeekingCancelMsg_123_3 message = new MarriageSeekingCancelMsg_123_3();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError((uint) message.code);
            }
            else
            {
                // Closes the member list after a withdrawn notice, as the list belonged to that
                // notice.
                Singleton<MarrySeekMemberView>.Instance.CloseView();
                MessageManager.Show(LanguageManager.GetWord("MarrySeekControl_100"), MessageManager.ShowType.NORMAL);
            }
        }

        private void Fun_123_2(INetData data)
        {
            MarriageSeekingIssueMsg_123_2 message = new MarriageSeekingIssueMsg_123_2();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError((uint) message.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("MarrySeekControl_200"), MessageManager.ShowType.NORMAL);
                // Asks for the info again after 0.2 seconds so the new notice shows in the list.
                vp_Timer.In(0.2f, new vp_Timer.Callback(this.GetInfo), null);
            }
        }

        private void Fun_123_1(INetData data)
        {
            MarriageSeekingInfoMsg_123_1 message = new MarriageSeekingInfoMsg_123_1();
            message.read(data.GetMemoryStream());
            Singleton<MarrySeekMode>.Instance.OnInfo(message);
        }

        public void GetInfo()
        {
            MemoryStream stream = Module_123.write_123_1();
            gameNet.send(stream);
        }

        public void Issue(string note)
        {
            MemoryStream stream = Module_123.write_123_2(note);
            gameNet.send(stream);
        }

        public void Cancel()
        {
            MemoryStream stream = Module_123.write_123_3();
            gameNet.send(stream);
        }

        public void Heartbeat(ulong id)
        {
            MemoryStream stream = Module_123.write_123_4(id);
            gameNet.send(stream);
        }

        public void MyHeart(byte page)
        {
            // Opens a waiting view that stays until the matching reply closes it.
            Singleton<WaitingView>.Instance.OpenView(true, null);
            MemoryStream stream = Module_123.write_123_5(page);
            gameNet.send(stream);
        }

        public void Choice(ulong id)
        {
            MemoryStream stream = Module_123.write_123_6(id);
            gameNet.send(stream);
        }

        public void MyFollow(byte page)
        {
            Singleton<WaitingView>.Instance.OpenView(true, null);
            MemoryStream stream = Module_123.write_123_8(page);
            gameNet.send(stream);
        }
        
    }
    #endregion
}
