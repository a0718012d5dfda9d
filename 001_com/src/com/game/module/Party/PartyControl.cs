/*
 * Receives party network messages and sends the fireworks request. NetListener binds each command
 * code to one handler. Each handler decodes its message from the packet's memory stream and passes
 * the result to PartyMode, PartyWinView or MarryMode. The handler for the use-fireworks message
 * instead reports a nonzero result code as an error.
 */
namespace com.game.module.Party
{
    using com.game.module.marry;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using System.IO;

    internal class PartyControl : BaseControl<PartyControl>
    {
        private void Fun_94_1(INetData data)
        {
            BallStateMsg_94_1 msg = new BallStateMsg_94_1();
            msg.read(data.GetMemoryStream());
            Singleton<PartyMode>.Instance.UpdateState(msg);
        }

        private void Fun_94_2(INetData data)
        {
            BallBestImageMsg_94_2 msg = new BallBestImageMsg_94_2();
            msg.read(data.GetMemoryStream());
            // The result window opens directly from the message's list and best flag, without
            // going through PartyMode.
            Singleton<PartyWinView>.Instance.OpenView(msg.list, msg.isBest);
        }

        private void Fun_94_3(INetData data)
        {
            BallFireworksInfoMsg_94_3 msg = new BallFireworksInfoMsg_94_3();
            msg.read(data.GetMemoryStream());
            Singleton<PartyMode>.Instance.UpdateFireworksInfo(msg);
        }

        private void Fun_94_4(INetData data)
        {
            BallUseFireworksMsg_94_4 msg = new BallUseFireworksMsg_94_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_94_5(INetData data)
        {
            // No message body is read here; the message's arrival alone triggers the fireworks use
            // in MarryMode.
            Singleton<MarryMode>.Instance.UseFireworks();
        }

        private void Fun_94_6(INetData data)
        {
            BallRoundBeginCountdownMsg_94_6 msg = new BallRoundBeginCountdownMsg_94_6();
            msg.read(data.GetMemoryStream());
            Singleton<PartyMode>.Instance.UpdateChangeTime(msg.time);
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD(0x5e01, new NetMsgCallback(this.Fun_94_1));
            AppNet.main.addCMD(0x5e02, new NetMsgCallback(this.Fun_94_2));
            AppNet.main.addCMD(0x5e03, new NetMsgCallback(this.Fun_94_3));
            AppNet.main.addCMD(0x5e04, new NetMsgCallback(this.Fun_94_4));
            AppNet.main.addCMD(0x5e05, new NetMsgCallback(this.Fun_94_5));
            AppNet.main.addCMD(0x5e06, new NetMsgCallback(this.Fun_94_6));
        }

        public void UseFireworks()
        {
            // Module_94 builds the request body, which is sent on gameNet, while the incoming
            // handlers above are registered on AppNet.main.
            MemoryStream msdata = Module_94.write_94_4();
            AppNet.gameNet.send(msdata);
        }
    }
}
