/*
 * Sends the three breakfast requests (fetch info, order, sign) and handles their replies. Info
 * replies are parsed and passed to BreakfastMode, which notifies its listeners. Order and sign
 * replies trigger a fresh info request on success, so the view is redrawn from server data; on
 * failure they show the error code. NetListener must register the handlers before any reply can be
 * processed.
 */
namespace Com.Game.Module.Breakfast
{
    using Com.Game.Module.Lottery;
    using com.game.module.test;
    using com.game;
    using com.game.manager;
    using com.game.Public.Message;
    using Proto;
    using System.IO;
    using com.net;
    using com.net.interfaces;

    public class BreakfastControl : BaseControl<BreakfastControl>
    {
        protected override void NetListener()
        {
            // Each command code is bound to the handler that parses its matching message type.
            AppNet.main.addCMD(0x731f, new NetMsgCallback(this.Fun_115_31));
            AppNet.main.addCMD(0x7320, new NetMsgCallback(this.Fun_115_32));
            AppNet.main.addCMD(0x7321, new NetMsgCallback(this.Fun_115_33));
        }

        public void GetBreakfastInfoMsg()
        {
            MemoryStream stream = Proto.Module_115.write_115_31();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Both values go into the request unchanged; the view passes the configured money and
        /// price of tomorrow's breakfast.
        /// </summary>
        public void OrderBreakfast(uint money, uint price)
        {
            MemoryStream stream = Proto.Module_115.write_115_32(money, price);
            AppNet.gameNet.send(stream);
        }

        public void SignBreakfast()
        {
            MemoryStream stream = Proto.Module_115.write_115_33();
            AppNet.gameNet.send(stream);
        }

        private void Fun_115_31(INetData receiveData)
        {
            CampBreakfastInfoMsg_115_31 info = new CampBreakfastInfoMsg_115_31();
            info.read(receiveData.GetMemoryStream());
            
            BreakfastMode.Instance.GetBreakfastInfo(info);
        }

        private void Fun_115_32(INetData receiveData)
        {
            CampOrderBreakfastMsg_115_32 msg_ = new CampOrderBreakfastMsg_115_32();
            msg_.read(receiveData.GetMemoryStream());
            
            //预约成功
            if (msg_.code == 0)
            {
                GetBreakfastInfoMsg();
            }
            
            if (msg_.code != 0)
            {
                ErrorCodeManager.ShowError(msg_.code);
                return;
            }
        }

        private void Fun_115_33(INetData receiveData)
        {
            CampSignBreakfastMsg_115_33 data = new CampSignBreakfastMsg_115_33();
            data.read(receiveData.GetMemoryStream());
            if (data.code == 0)
            {
                this.GetBreakfastInfoMsg();
            }
            if (data.code != 0)
            {
                ErrorCodeManager.ShowError(data.code);
                return;
            }
        }
    }
}
