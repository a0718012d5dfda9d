/*
 * Handles the red-packet network protocol by registering handlers for server commands 0x3600 to
 * 0x360c, decoding each reply into its message type and passing the result to RedPacketMode and
 * the red-packet views. The public request methods build a request with Proto.Module_54 and send
 * it on the game connection. The reply then arrives later at the Fun_54 handler with the same
 * suffix. Some handlers send further requests: a successful send of a packet without a password
 * fetches that packet's details, and a one-key grab refreshes the balance, the sent list and the
 * received list. timeTemp holds the server time of the last successful send and blocks request2
 * for 60 seconds after it.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.SystemData;
using com.game.module.test;
using com.net.interfaces;
using com.game.Public.Confirm;
using UnityEngine;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.RedPacket
{
    class RedPacketControl : BaseControl<RedPacketControl>
    {
        /// <summary>
        /// Server timestamp of the last send the server accepted, written only in Fun_54_2 and read
        /// only in request2. It stays 0 until the first accepted send.
        /// </summary>
        int timeTemp = 0;
        protected override void NetListener()
        {
            // Each 0x36xx command from the server goes to the handler with the matching suffix.
            // 0x360a to 0x360c map to Fun_54_10 to Fun_54_12.
            AppNet.main.addCMD(0x3600, Fun_54_0);
            AppNet.main.addCMD(0x3601, Fun_54_1);
            AppNet.main.addCMD(0x3602, Fun_54_2);
            AppNet.main.addCMD(0x3603, Fun_54_3);
            AppNet.main.addCMD(0x3604, Fun_54_4);
            AppNet.main.addCMD(0x3605, Fun_54_5);
            AppNet.main.addCMD(0x3606, Fun_54_6);
            AppNet.main.addCMD(0x3607, Fun_54_7);
            AppNet.main.addCMD(0x3608, Fun_54_8);
            AppNet.main.addCMD(0x3609, Fun_54_9);
            AppNet.main.addCMD(0x360a, Fun_54_10);
            AppNet.main.addCMD(0x360b, Fun_54_11);
            AppNet.main.addCMD(0x360c, Fun_54_12);
        }

        private void Fun_54_0(INetData data)
        {
            RedPacketMoneyMsg_54_0 p = new RedPacketMoneyMsg_54_0();
            p.read(data.GetMemoryStream());
            // Only the money amount is passed on. The rest of the message is not used here.
            Singleton<RedPacketMode>.Instance.UpdateRedPacketMoney(p.packetMoney);
        }

        public void request1()
        {
            System.IO.MemoryStream stream = Proto.Module_54.write_54_1();
            AppNet.gameNet.send(stream);
        }

        private void Fun_54_1(INetData data)
        {
            RedPacketInfoMsg_54_1 p = new RedPacketInfoMsg_54_1();
            p.read(data.GetMemoryStream());
            Singleton<RedPacketMode>.Instance.UpdateMyRedPacketInfo(p);
        }

        public void request2(byte type, uint money, byte packetNum, string blessWords, byte isPassWord)
        {
            // The cooldown applies only when 1 to 59 seconds have passed since the last accepted
            // send. For example, with timeTemp 1000 and now 1045, the message shows 1000 + 60 -
            // 1045 = 15 seconds left. A difference of 0, a negative difference or one of 60 or
            // more sends the request.
            if (ServerTime.Instance.Timestamp - timeTemp < 60 && ServerTime.Instance.Timestamp - timeTemp > 0)
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketControl_100"), timeTemp + 60 - ServerTime.Instance.Timestamp), MessageManager.ShowType.NORMAL);
            else
            {
                System.IO.MemoryStream stream = Proto.Module_54.write_54_2(type, money, packetNum, blessWords, isPassWord);
                AppNet.gameNet.send(stream);
            }
        }

        private void Fun_54_2(INetData data)
        {
            RedPacketPresentPacketMsg_54_2 p = new RedPacketPresentPacketMsg_54_2();
            p.read(data.GetMemoryStream());
            // On a nonzero code only the error is shown. The view stays open and timeTemp is not
            // touched, so a rejected send does not start the cooldown.
            if (p.code != 0)
                ErrorCodeManager.ShowError(p.code);
            else
            {
                Singleton<RedPacketView>.Instance.CloseView();
                // Only a packet with isPassward 0 has its details requested at once. The request4
                // reply then opens RedPacketRobView for it.
                if (p.isPassward == 0)
                    request4(p.packetId);
                // The cooldown starts from the server time of the reply, not from when request2
                // was called.
                timeTemp = ServerTime.Instance.Timestamp;
            }
        }

        private void Fun_54_3(INetData data)
        {
            RedPacketNewMsg_54_3 p = new RedPacketNewMsg_54_3();
            p.read(data.GetMemoryStream());
            Singleton<RedPacketMode>.Instance.UpdateRedPakectTipsList(p.idList);
        }

        public void request4(uint packetId)
        {
            System.IO.MemoryStream stream = Proto.Module_54.write_54_4(packetId);
            AppNet.gameNet.send(stream);
        }

        private void Fun_54_4(INetData data)
        {
            RedPacketPacketInfoMsg_54_4 p = new RedPacketPacketInfoMsg_54_4();
            p.read(data.GetMemoryStream());
            if (p.code != 0)
                ErrorCodeManager.ShowError(p.code);
            else
            {
                // The mode is updated before the grab view is opened with the decoded packet.
                Singleton<RedPacketMode>.Instance.UpdateRedPacketDetails(p);
                Singleton<RedPacketRobView>.Instance.OpenView(p.packet);
            }
        }

        public void request5(uint packetId)
        {
            System.IO.MemoryStream stream = Proto.Module_54.write_54_5(packetId);
            AppNet.gameNet.send(stream);
        }

        private void Fun_54_5(INetData data)
        {
            RedPacketBlessWordsMsg_54_5 p = new RedPacketBlessWordsMsg_54_5();
            p.read(data.GetMemoryStream());
            if (p.code != 0)
                ErrorCodeManager.ShowError(p.code);
            else
                Singleton<RedPacketMode>.Instance.UpdateBlessWords(p);
        }

        public void request6(uint packetId, byte page = 1)
        {
            System.IO.MemoryStream stream = Proto.Module_54.write_54_6(packetId, page);
            AppNet.gameNet.send(stream);
        }

        private void Fun_54_6(INetData data)
        {
            RedPacketShowRoleLuckMsg_54_6 p = new RedPacketShowRoleLuckMsg_54_6();
            p.read(data.GetMemoryStream());
            // Records are sorted newest first before both the mode and the view receive them.
            p.list.Sort(new System.Comparison<PRecvPacketRole>(SortFunc));
            Singleton<RedPacketMode>.Instance.UpdateEveryOneLucky(p);
            Singleton<RedPacketRobView>.Instance.ShowEveryOneLucky(p);
        }

        int SortFunc(PRecvPacketRole a, PRecvPacketRole b)
        {
            // Gives a descending order by time. For example, with a.time 10 and b.time 25 the
            // result is 15, which is positive, so a is placed after b.
            return (int)(b.time - a.time);
        }

        public void request7(byte page = 1)
        {
            System.IO.MemoryStream stream = Proto.Module_54.write_54_7(page);
            AppNet.gameNet.send(stream);
        }

        private void Fun_54_7(INetData data)
        {
            RedPacketSendInfoMsg_54_7 p = new RedPacketSendInfoMsg_54_7();
            p.read(data.GetMemoryStream());
            Singleton<RedPacketMode>.Instance.UpdateSendRedPacketList(p);
        }

        /// <summary>
        /// Uses the same newest-first comparison as SortFunc, applied to sent-packet records.
        /// </summary>
        int SortFunc2(PSendRedPacket a, PSendRedPacket b)
        {
            return (int)(b.time - a.time);
        }

        public void request8(byte page = 1)
        {
            System.IO.MemoryStream stream = Proto.Module_54.write_54_8(page);
            AppNet.gameNet.send(stream);
        }

        private void Fun_54_8(INetData data)
        {
            RedPacketRecvInfoMsg_54_8 p = new RedPacketRecvInfoMsg_54_8();
            p.read(data.GetMemoryStream());
            Singleton<RedPacketMode>.Instance.UpdateRecvRedPacketList(p);
        }
        /// <summary>
        /// Uses the same newest-first comparison, applied to received-packet records.
        /// </summary>
        int SortFunc1(PRecvRedPacket a, PRecvRedPacket b)
        {
            return (int)(b.time - a.time);
        }

        /// <summary>
        /// 抢红包请求
        /// </summary>
        public void request9(uint packetId)
        {
            System.IO.MemoryStream stream = Proto.Module_54.write_54_9(packetId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 抢红包返回
        /// </summary>
        private void Fun_54_9(INetData data)
        {
            RedPacketGrabMsg_54_9 p = new RedPacketGrabMsg_54_9();
            p.read(data.GetMemoryStream());
            if (p.code != 0)
            {
                // Code 5406 is not shown as an error. It is handled like a finished grab that got
                // an amount of 0, with the same scale animation as a success.
                if (p.code == 5406)
                {
                    Singleton<RedPacketMode>.Instance.RobOver(p.packetId, 0 , false);
                    Singleton<RedPacketRobView>.Instance.ShowTweenScale();
                }
                else
                    ErrorCodeManager.ShowError(p.code);
            }
            else
            {
                // On success the amount the server reports as received is passed to the mode.
                Singleton<RedPacketMode>.Instance.RobOver(p.packetId, p.receiveDiam, false);
                Singleton<RedPacketRobView>.Instance.ShowTweenScale();
            }
        }

        /// <summary>
        /// 广播
        /// </summary>
        private void Fun_54_10(INetData data)
        {
            RedPacketNotifyGrabedMsg_54_10 p = new RedPacketNotifyGrabedMsg_54_10();
            p.read(data.GetMemoryStream());
            // The grabber's name is wrapped in a colour tag before it is put into the localized
            // broadcast text.
            MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketControl_200"), string.Format("[FF6600]{0}[-]", p.name)), MessageManager.ShowType.NORMAL);
        }

        /// <summary>
        /// 删除红包
        /// </summary>
        private void Fun_54_11(INetData data)
        {
            RedPacketDeleteNewMsg_54_11 p = new RedPacketDeleteNewMsg_54_11();
            p.read(data.GetMemoryStream());
            // Removes one id from the tips list that Fun_54_3 fills.
            Singleton<RedPacketMode>.Instance.RemoveRedPacketTipsData(p.packetId);
        }

        /// <summary>
        /// 自动抢红包
        /// </summary>
        public void AutoGetRedPacket()
        {
            System.IO.MemoryStream stream = Proto.Module_54.write_54_12();
            AppNet.gameNet.send(stream);
        }

        private void Fun_54_12(INetData data)
        {
            RedPacketGrabOnekeyMsg_54_12 p = new RedPacketGrabOnekeyMsg_54_12();
            p.read(data.GetMemoryStream());
            // A nonzero code shows the error, but the handler does not stop. The refresh requests
            // and AllGetRedPacket still run with whatever list was decoded.
            if (p.code != 0)
                ErrorCodeManager.ShowError(p.code);
            // Asks again for the balance, page 1 of sent packets and page 1 of received packets.
            // Their replies update the mode through Fun_54_0, Fun_54_7 and Fun_54_8.
            Singleton<RedPacketControl>.Instance.request1();
            Singleton<RedPacketControl>.Instance.request7();
            Singleton<RedPacketControl>.Instance.request8();
            Singleton<RedPacketMode>.Instance.AllGetRedPacket(p.list);
        }
    }
}
