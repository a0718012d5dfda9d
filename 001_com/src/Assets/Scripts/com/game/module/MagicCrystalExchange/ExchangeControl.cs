/*
 * Connects the exchange screens to the server. NetListener registers a handler for each of the two
 * incoming command ids, and request1 and request2 serialize outgoing requests through Module_17
 * and send them. The handlers decode each reply into a message object and pass it to the
 * ExchangeMode singleton, which keeps the state.
 */
using Proto;
using com.game;
using com.game.Public.Message;
using UnityEngine;

namespace Assets.Scripts.com.game.module.MagicCrystalExchange
{
    class ExchangeControl : global::com.game.module.test.BaseControl<ExchangeControl>
    {
        private bool hasData = false;

        protected override void NetListener()
        {
            AppNet.main.addCMD(4353u, Fun_17_1);
            AppNet.main.addCMD(4354u, Fun_17_2);
        }

        //发送兑换信息
        public void request1(ushort type)
        {
            var bytes = Module_17.write_17_1(type);
            AppNet.gameNet.send(bytes);
        }

        //接收兑换信息
        private void Fun_17_1(global::com.net.interfaces.INetData data)
        {
            var msg = new DailyExchangeInfoMsg_17_1();
            msg.read(data.GetMemoryStream());
            // The reply for a type replaces whatever list ExchangeMode had cached for that type.
            global::com.game.module.test.Singleton<ExchangeMode>.Instance.UpdateExchangeInfo(msg);
        }

        //发送兑换请求
        public void request2(ushort id, ushort num)
        {
            var bytes = Module_17.write_17_2(id, num);
            AppNet.gameNet.send(bytes);
        }
        //接收兑换请求返回
        private void Fun_17_2(global::com.net.interfaces.INetData data)
        {
            var msg = new DailyExchangeDoMsg_17_2();
            msg.read(data.GetMemoryStream());
            // A code of 0 means the exchange succeeded, so the cached remaining count is lowered.
            // Any other code is shown as an error and the cache is left as it was.
            if (msg.code == 0)
            {
                global::com.game.module.test.Singleton<ExchangeMode>.Instance.UpdateExchangeCount(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

    }
}
