/*
 * Connects the treasure-bag feature to the network. Registered callbacks decode incoming server
 * messages and pass them to the TreasureBagMode singleton, while the write methods encode outgoing
 * requests through Module_120 and send them. A request such as write_120_4 is answered later by
 * its matching handler, here Fun_120_4, and only that handler changes the model, so client state
 * moves only after the server replies. Replies that carry a result code stop at the error display
 * when the code is nonzero and leave the model untouched.
 */
using System.Collections.Generic;
using System.IO;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using PCustomDataType;

namespace com.game.module.TreasureBag
{
    public class TreasureBagControl  : BaseControl<TreasureBagControl>
    {
        /// <summary>
        /// Each command id is 120*256 plus the handler's suffix, e.g. 120*256+1 = 30721 for
        /// Fun_120_1 and 120*256+7 = 30727 for Fun_120_7; a new reply type needs both an id here
        /// and a handler below.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(30721, new NetMsgCallback(Fun_120_1));
            AppNet.main.addCMD(30722, new NetMsgCallback(Fun_120_2));
            AppNet.main.addCMD(30723, new NetMsgCallback(Fun_120_3));
            AppNet.main.addCMD(30724, new NetMsgCallback(Fun_120_4));
            AppNet.main.addCMD(30725, new NetMsgCallback(Fun_120_5));
            AppNet.main.addCMD(30726, new NetMsgCallback(Fun_120_6));
            AppNet.main.addCMD(30727, new NetMsgCallback(Fun_120_7));
        }

        private void Fun_120_1(INetData data)
        {
            // The info reply has no result code, so it always replaces the model's whole info
            // object, expiry included.
            TreasureBagInfoMsg_120_1 msg = new TreasureBagInfoMsg_120_1();
            msg.read(data.GetMemoryStream());
            Singleton<TreasureBagMode>.Instance.UpdateInfo(msg);
        }

        private void Fun_120_2(INetData data)
        {
            TreasureBagSelectInfoMsg_120_2 msg = new TreasureBagSelectInfoMsg_120_2();
            msg.read(data.GetMemoryStream());
            Singleton<TreasureBagMode>.Instance.UpdateSelectInfo(msg);
        }

        private void Fun_120_3(INetData data)
        {
            TreasureBagSelectMsg_120_3 msg = new TreasureBagSelectMsg_120_3();
            msg.read(data.GetMemoryStream());
            // A nonzero code means the selection was rejected; the error is shown and the model
            // keeps its previous selection.
            if(msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the returned selected list is applied, and it replaces info.selected as a
            // whole.
            Singleton<TreasureBagMode>.Instance.UpdateChoose(msg.selected);
        }
        private void Fun_120_4(INetData data)
        {
            TreasureBagDrawMsg_120_4 msg = new TreasureBagDrawMsg_120_4();
            msg.read(data.GetMemoryStream());
            // UpdateDraw subtracts the reply's count from the remaining draws and prepends to the
            // logs, so it must run only on success.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TreasureBagMode>.Instance.UpdateDraw(msg);
        }

        private void Fun_120_5(INetData data)
        {
            TreasureBagResetMsg_120_5 msg = new TreasureBagResetMsg_120_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TreasureBagMode>.Instance.UpdateReset(msg);
        }
        private void Fun_120_6(INetData data)
        {
            TreasureBagGetExtraRewardMsg_120_6 msg = new TreasureBagGetExtraRewardMsg_120_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The reply's times value is matched against info.extraReward to find the tier to mark
            // as claimed.
            Singleton<TreasureBagMode>.Instance.UpdateRewardInfo(msg);
        }

        private void Fun_120_7(INetData data)
        {
            TreasureBagTimesUpdateMsg_120_7 msg = new TreasureBagTimesUpdateMsg_120_7();
            msg.read(data.GetMemoryStream());
            // Times updates carry no code; the model uses the message type to choose which counter
            // it overwrites.
            Singleton<TreasureBagMode>.Instance.UpdateTimes(msg);
        }

        //打开界面
        public void write_120_1()
        {
            // Module_120 serializes the request, and the reply arrives later through Fun_120_1
            // rather than as a return value.
            MemoryStream mStream = Module_120.write_120_1();
            AppNet.gameNet.send(mStream);
        }

        //预览奖励
        public void write_120_2()
        {
            MemoryStream mStream = Module_120.write_120_2();
            AppNet.gameNet.send(mStream);
        }

        //选择
        public void write_120_3(bool oneKey, List<PTreaBagSelect> select)
        {
            // oneKey and the select list are passed through unchanged; the accepted selection
            // comes back via Fun_120_3.
            MemoryStream mStream = Module_120.write_120_3(oneKey, select);
            AppNet.gameNet.send(mStream);
        }

        //抽奖
        public void write_120_4(byte count)
        {
            // count is a byte, so one request asks for at most 255 draws; the model subtracts the
            // count from the reply, not this argument.
            MemoryStream mStream = Module_120.write_120_4(count);
            AppNet.gameNet.send(mStream);
        }

        //重置
        public void write_120_5()
        {
            MemoryStream mStream = Module_120.write_120_5();
            AppNet.gameNet.send(mStream);
        }

        //领取额外奖励
        public void write_120_6(byte times)
        {
            MemoryStream mStream = Module_120.write_120_6(times);
            AppNet.gameNet.send(mStream);
        }

    }
}
