/*
 * Connects the rebirth mask feature to the network. NetListener registers one handler per reply
 * command of module 128. The Request methods serialize their arguments through Module_128 and send
 * them on the game connection. Each handler reads the reply into its message type. Depending on
 * the reply, it passes the data on to RebornMaskMode, shows the error code, or both.
 */
using System.IO;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;

namespace com.game.module.RebornMask
{
    public class RebornMaskControl : BaseControl<RebornMaskControl>
    {
        /// <summary>
        /// Command ids are the module number times 256 plus the sub id: 128 * 256 + 1 = 32769 for
        /// 128-1, up to 32773 for 128-5.
        /// </summary>
        protected override void NetListener()
        {
            // 收到转生假面信息
            AppNet.main.addCMD(32769u, Fun_128_1); // 128-1
            // 回复激活结果
            AppNet.main.addCMD(32770u, Fun_128_2); // 128-2
            // 回复转生假面喂养结果
            AppNet.main.addCMD(32771u, Fun_128_3); // 128-3
            // 转生假面更新
            AppNet.main.addCMD(32772u, Fun_128_4); // 128-4
            // 回复转生假面佩戴
            AppNet.main.addCMD(32773u, Fun_128_5); // 128-5
        }
        
        // 发送获取转生假面信息
        public void RequestRebirthMaskInfoMsg()
        {
            MemoryStream memoryStream = Module_128.write_128_1();
            AppNet.gameNet.send(memoryStream);
        }

        private void Fun_128_1(INetData data)
        {
            RebirthMaskInfoMsg_128_1 msg = new RebirthMaskInfoMsg_128_1();
            msg.read(data.GetMemoryStream());
            Singleton<RebornMaskMode>.Instance.UpdateRebirthMaskInfoMsg(msg.list);
        }
        
        // 转生假面激活
        public void RequestRebirthMaskActiveMsg(byte lvl)
        {
            MemoryStream memoryStream = Module_128.write_128_2(lvl);
            AppNet.gameNet.send(memoryStream);
        }

        /// <summary>
        /// Activation replies only report failures. A zero code changes no state here; the new
        /// state is expected through the 128-4 update.
        /// </summary>
        private void Fun_128_2(INetData data)
        {
            RebirthMaskActiveMsg_128_2 msg = new RebirthMaskActiveMsg_128_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        
        // 转生假面喂养
        public void RequestRebirthMaskFeedMsg(byte lvl, byte type)
        {
            MemoryStream memoryStream = Module_128.write_128_3(lvl, type);
            AppNet.gameNet.send(memoryStream);
        }

        private void Fun_128_3(INetData data)
        {
            RebirthMaskFeedMsg_128_3 msg = new RebirthMaskFeedMsg_128_3();
            msg.read(data.GetMemoryStream());
            // Unlike put-on, a feed error does not stop the mode from being notified, so it
            // refreshes on both success and failure.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            Singleton<RebornMaskMode>.Instance.UpdateRebirthMaskFeedMsg();
        }

        private void Fun_128_4(INetData data)
        {
            RebirthMaskUpdateMsg_128_4 msg = new RebirthMaskUpdateMsg_128_4();
            msg.read(data.GetMemoryStream());
            Singleton<RebornMaskMode>.Instance.UpdateRebirthMaskUpdateMsg(msg.list);
        }
        
        // 更换转生假面装备显示
        public void RequestRebirthMaskPutOnMsg(byte lvl)
        {
            MemoryStream memoryStream = Module_128.write_128_5(lvl);
            AppNet.gameNet.send(memoryStream);
        }

        /// <summary>
        /// On a nonzero code the error is shown and the mode is left unchanged. On success the mode
        /// receives both the newly worn level and the one taken off.
        /// </summary>
        private void Fun_128_5(INetData data)
        {
            RebirthMaskPutOnMsg_128_5 msg = new RebirthMaskPutOnMsg_128_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<RebornMaskMode>.Instance.UpdateRebirthMaskPutOnMsg(msg.putonLvl, msg.takeoffLvl);
        }
    }
}
