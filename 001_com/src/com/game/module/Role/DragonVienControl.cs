/*
 * Requests and receives dragon vein data. Sen_5_42 and Sen_5_43 each send a request that takes no
 * arguments. The reply under command 1322 is read by Fun_5_42 and handed to the DragonVienMode
 * singleton, which stores it and notifies listeners.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Role
{   
    public class DragonVienControl : BaseControl<DragonVienControl>
    {
        public DragonVienControl()
        {
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD(1322u, new NetMsgCallback(Fun_5_42));
        }

        /// <summary>接收龙脉的信息</summary>
        private void Fun_5_42(INetData receiveData)
        {
            GoodsDragonEvinMsg_5_42 resMsg = new GoodsDragonEvinMsg_5_42();
            resMsg.read(receiveData.GetMemoryStream());
            // Every reply is passed on without checking a result code.
            Singleton<DragonVienMode>.Instance.UpdateDragonVien(resMsg);
        } 

        /// <summary>发送消息获取龙脉外观</summary>
        public void Sen_5_42()
        {
            var stream = Module_5.write_5_42();
            AppNet.gameNet.send(stream);
        }

        /// <summary>发送转生龙脉脉</summary>
        public void Sen_5_43()
        {
            var stream = Module_5.write_5_43();
            AppNet.gameNet.send(stream);
        }
    }
}
