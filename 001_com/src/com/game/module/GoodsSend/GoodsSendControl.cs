/*
 * Sends and receives the four network messages for goods delivery and material recovery, with each
 * public request method paired with a private handler. NetListener binds the handlers to command
 * ids 19969–19972, one per message. Each handler reads its reply from the stream and passes it to
 * the GoodsSendMode singleton, which keeps the state and notifies listeners. The two claim replies
 * carry a result code, and any nonzero code shows an error and leaves the model unchanged.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using UnityEngine;

namespace Com.Game.Module.GoodsSend
{
    class GoodsSendControl : BaseControl<GoodsSendControl>
    {
		protected override void NetListener()
		{
            // Each id is bound to the handler for the matching message, so a reply to write_78_N
            // comes back to Fun_78_N.
            AppNet.main.addCMD(19969, Fun_78_1);
            AppNet.main.addCMD(19970, Fun_78_2);
            AppNet.main.addCMD(19971, Fun_78_3);
            AppNet.main.addCMD(19972, Fun_78_4); 
         }

        /// <summary>
        /// 请求物资派送信息列表
        /// </summary>
        public void request1(GoodsSendType type)
        {
            // The enum value is narrowed to a single byte for the packet, so only GoodsSendType
            // values from 0 to 255 are carried intact.
            MemoryStream msg =  Module_78.write_78_1((byte)type);
            AppNet.gameNet.send(msg);
        }

        private void Fun_78_1(INetData data)
        {
            GoodsSendInfoMsg_78_1 msg = new GoodsSendInfoMsg_78_1();
            msg.read(data.GetMemoryStream());
            Singleton<GoodsSendMode>.Instance.UpdateSendInfo(msg);
        }
        /// <summary>
        /// 请求领取派送信息物资
        /// </summary>
        public void request2(GoodsSendType type, byte id)
        {
            MemoryStream msg = Module_78.write_78_2((byte)type, id);
            AppNet.gameNet.send(msg);
        }

        private void Fun_78_2(INetData data)
        {
            GoodsSendGetMsg_78_2 msg = new GoodsSendGetMsg_78_2();
            msg.read(data.GetMemoryStream());
            // Nonzero means the server refused the claim, so the cached state must stay as it is.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GoodsSendMode>.Instance.GetGoodsSendSucced(msg);
            // The notice is shown only after the model has marked the item as claimed.
            MessageManager.Show(LanguageManager.GetWord("GoodsSendControl_100"), MessageManager.ShowType.NORMAL);
        }


        /// <summary>
        /// 请求物资找回信息列表
        /// </summary>
        public void request3()
        {
            MemoryStream msg = Module_78.write_78_3();
            AppNet.gameNet.send(msg);
        }

        private void Fun_78_3(INetData data)
        {
            GoodsSendMaterialInfoMsg_78_3 msg = new GoodsSendMaterialInfoMsg_78_3();
            msg.read(data.GetMemoryStream());
            Singleton<GoodsSendMode>.Instance.UpdateBackInfo(msg.info);
            // The recovery view can wait for this reply before it opens, so the list is already in
            // the model when it shows.
            if(Singleton<BackMaterialsView>.Instance.waitingData)
            {
                Singleton<BackMaterialsView>.Instance.OpenView();
            }
        }
        /// <summary>
        /// 请求领取找回物资的类型
        /// </summary>
        public void request4(byte type)
        {
            MemoryStream msg = Module_78.write_78_4(type);
            AppNet.gameNet.send(msg);
        }

        private void Fun_78_4(INetData data)
        {
            GoodsSendMaterialGetMsg_78_4 msg = new GoodsSendMaterialGetMsg_78_4();
            msg.read(data.GetMemoryStream());
            // On failure the error is shown and the entry's state is left unchanged.
            if(msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GoodsSendMode>.Instance.GetBackAwardSucced(msg.type);
        }
    }
}
