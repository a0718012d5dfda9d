/*
 * Connects the star feature to the network. Four request methods each write a module 57 message
 * and send it. NetListener registers one handler per reply; each handler reads the reply into the
 * shared PowerStarMode.info and raises the matching update code. Hit and refresh requests open the
 * waiting view, and their handlers close it before checking the reply code.
 */
namespace com.game.module.PowerStar
{
    using com.game;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.net;
    using com.net.interfaces;
    using com.u3d.bases.debug;
    using Com.Game.Module.Waiting;
    using Proto;
    using System.IO;

    public class PowerStarControl : BaseControl<PowerStarControl>
    {
        /// <summary>
        /// Binds each command code to the handler that parses the matching reply message type.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x3901, new NetMsgCallback(this.Fun_57_1));
            AppNet.main.addCMD(0x3902, new NetMsgCallback(this.Fun_57_2));
            AppNet.main.addCMD(0x3903, new NetMsgCallback(this.Func_57_3));
            AppNet.main.addCMD(0x3904, new NetMsgCallback(this.Func_57_4));
        }

        /// <summary>
        /// Replaces info wholesale. The other handlers write into this object, so this reply must
        /// arrive first or they will hit a null info.
        /// </summary>
        private void Fun_57_1(INetData data)
        {
            PowerStarInfoMsg_57_1 message = new PowerStarInfoMsg_57_1();
            message.read(data.GetMemoryStream());
            Singleton<PowerStarMode>.Instance.info = message;
            Singleton<PowerStarMode>.Instance.DataUpdate(1);
        }

        /// <summary>
        /// Closes the waiting view opened by StarHit before checking the code, so it also closes on
        /// errors. A nonzero code shows the error and leaves info unchanged.
        /// </summary>
        private void Fun_57_2(INetData data)
        {
            PowerStarHitMsg_57_2 msg = new PowerStarHitMsg_57_2();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<PowerStarMode>.Instance.info.remTimes = msg.remTimes;
                Singleton<PowerStarMode>.Instance.info.showList = msg.showList;
                Singleton<PowerStarMode>.Instance.info.recoList = msg.recoList;
                Singleton<PowerStarMode>.Instance.info.recoIndex = msg.recoIndex;
                Singleton<PowerStarMode>.Instance.DataUpdate(2);
            }
        }

        /// <summary>
        /// Reply to Refresh: it updates only updateTimes and showList and leaves remTimes and the
        /// reco fields as they were.
        /// </summary>
        private void Func_57_3(INetData data)
        {
            PowerStarUpdateMsg_57_3 msg = new PowerStarUpdateMsg_57_3();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<PowerStarMode>.Instance.info.updateTimes = msg.updateTimes;
                Singleton<PowerStarMode>.Instance.info.showList = msg.showList;
                Singleton<PowerStarMode>.Instance.DataUpdate(3);
            }
        }

        /// <summary>
        /// There is no waiting view to close here, since BuyStarMap opens none.
        /// </summary>
        private void Func_57_4(INetData data)
        {
            PowerStarBuyMsg_57_4 msg = new PowerStarBuyMsg_57_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<PowerStarMode>.Instance.info.remBuyTimes = msg.remBuyTimes;
                Singleton<PowerStarMode>.Instance.DataUpdate(4);
            }
        }

        public void BuyStarMap()
        {
            MemoryStream stream = Module_57.write_57_4();
            AppNet.gameNet.send(stream);
        }

        public void GetInfo()
        {
            MemoryStream stream = Module_57.write_57_1();
            AppNet.gameNet.send(stream);
        }

        public void Refresh()
        {
            MemoryStream stream = Module_57.write_57_3();
            AppNet.gameNet.send(stream);
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }

        /// <summary>
        /// id is narrowed to ushort, so values above 65535 wrap.
        /// </summary>
        public void StarHit(int id)
        {
            MemoryStream stream = Module_57.write_57_2((ushort) id);
            AppNet.gameNet.send(stream);
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }
    }
}
