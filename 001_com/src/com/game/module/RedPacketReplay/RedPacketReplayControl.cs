/*
 * Connects the client's red packet room screens to the game server. NetListener registers one
 * decoder per incoming command. Each decoder reads its message and passes the data to the
 * RedPacketReplayMode singleton or to a view. Nonzero result codes go to
 * ErrorCodeManager.ShowError instead. The public methods build request buffers through Module_91
 * and send them on AppNet.gameNet. Handlers compare role ids with MeVo.instance.Id to tell the
 * local player's own events from those of others.
 */
using Assets.Scripts.com.game.module.RedPacketReplay;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;

namespace com.game.module.RedPacketReplay
{
    class RedPacketReplayControl : BaseControl<RedPacketReplayControl>
    {
        /// <summary>
        /// The base registrations run first. The ids 23297 through 23314 are consecutive and map in
        /// order onto Fun_91_1 through Fun_91_18.
        /// </summary>
        protected override void NetListener()
        {
            base.NetListener();
            AppNet.main.addCMD(23297u, Fun_91_1);
            AppNet.main.addCMD(23298u, Fun_91_2);
            AppNet.main.addCMD(23299u, Fun_91_3);
            AppNet.main.addCMD(23300u, Fun_91_4);
            AppNet.main.addCMD(23301u, Fun_91_5);
            AppNet.main.addCMD(23302u, Fun_91_6);
            AppNet.main.addCMD(23303u, Fun_91_7);
            AppNet.main.addCMD(23304u, Fun_91_8);
            AppNet.main.addCMD(23305u, Fun_91_9);
            AppNet.main.addCMD(23306u, Fun_91_10);
            AppNet.main.addCMD(23307u, Fun_91_11);
            AppNet.main.addCMD(23308u, Fun_91_12);
            AppNet.main.addCMD(23309u, Fun_91_13);
            AppNet.main.addCMD(23310u, Fun_91_14);
            AppNet.main.addCMD(23311u, Fun_91_15);
            AppNet.main.addCMD(23312u, Fun_91_16);
            AppNet.main.addCMD(23313u, Fun_91_17);
            AppNet.main.addCMD(23314u, Fun_91_18);
        }

        /// <summary>
        /// Passes the server's remaining exchange count straight to the mode.
        /// </summary>
        private void Fun_91_18(INetData receiveData)
        {
            var msg = new ChainDailyRestCanExchangeMsg_91_18();
            msg.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.UpdateIngotExchangeLeft(msg.rest);
        }

        private void Fun_91_17(INetData receiveData)
        {
            var msg = new ChainSilverLackMsg_91_17();
            msg.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.IngotLack();
        }

        /// <summary>
        /// A code of 0 means success. The mode is updated before the toast, which is built from
        /// gotNum and a word picked by type. Type 1, the value of ExchangeType.Diam2Ingot, picks
        /// word _200, and any other type picks word _300.
        /// </summary>
        private void Fun_91_1(INetData receiveData)
        {
            var msg = new ChainExchangeMsg_91_1();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                RedPacketReplayMode.Instance.UpdateExchangeSuccess();
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketReplayControl_100"), msg.gotNum, msg.type == 1 ? LanguageManager.GetWord("RedPacketReplayControl_200") : LanguageManager.GetWord("RedPacketReplayControl_300")));
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_91_2(INetData receiveData)
        {
            var msg = new ChainSilverInfoMsg_91_2();
            msg.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.UpdateIngot(msg.num);
        }

        /// <summary>
        /// The waiting view opened by GetRoomInfo is closed before the message is read. It
        /// therefore closes even when the list turns out empty.
        /// </summary>
        private void Fun_91_3(INetData receiveData)
        {
            WaitingView.Instance.CloseView();
            var msg = new ChainRoomListMsg_91_3();
            msg.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.UpdateRooms(msg.list);
        }

        /// <summary>
        /// On success the enter view is swapped for the room view in Ready mode, and only then does
        /// the mode receive the room id and player list.
        /// </summary>
        private void Fun_91_4(INetData receiveData)
        {
            var msg = new ChainJoinRoomMsg_91_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                RedPacketReplayEnterView.Instance.CloseView();
                RedPacketReplayRoomView.Instance.OpenView(RedPacketReplayRoomView.ViewType.Ready);
                RedPacketReplayMode.Instance.UpdateRoomPlayers(msg.roomId, msg.list);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Errors stop here and add nothing to chat.
        /// </summary>
        private void Fun_91_5(INetData receiveData)
        {
            var msg = new ChainInviteMsg_91_5();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The local player also gets a toast when they are the inviter, but the chat line
            // below is added in every successful case.
            if (msg.roleId == MeVo.instance.Id)
            {
                MessageManager.Show(LanguageManager.GetWord("RedPacketReplayControl_400"));
            }
            // The chat text is built from the link tag, the room id and a coloured label, passed
            // as format arguments. These arguments let the chat entry refer back to this room.
            var content = string.Format(LanguageManager.GetWord("RedPacketReplayControl_500"),
                "LINK_TAG_RED_PACKET_REPLAY", msg.roomId, ColorUtils.GetColorText("[09C600]", LanguageManager.GetWord("RedPacketReplayControl_600")));

            Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, content, 1, msg.customIcon, true, msg.chatBeautify, msg.photoFrame, msg.chatBubble);
        }

        private void Fun_91_6(INetData receiveData)
        {
            var msg = new ChainUpdateStateMsg_91_6();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                RedPacketReplayMode.Instance.UpdatePlayerState(msg.roleId, msg.state);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Hands the round, count and silver for the packet the player must send to the mode.
        /// </summary>
        private void Fun_91_7(INetData receiveData)
        {
            var msg = new ChainNotifyToSendPacketMsg_91_7();
            msg.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.GivingRedPacket(msg.round, msg.num, msg.silver);
        }

        /// <summary>
        /// Only failures are handled; a successful send changes nothing on this side.
        /// </summary>
        private void Fun_91_8(INetData receiveData)
        {
            var msg = new ChainSendRedPacketMsg_91_8();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_91_9(INetData receiveData)
        {
            var msg = new ChainWaitPacketMsg_91_9();
            msg.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.UpdateWaitingInfo(msg.round, msg.roleId, msg.name, msg.silver);
        }

        private void Fun_91_10(INetData receiveData)
        {
            var msg = new ChainPacketInfoMsg_91_10();
            msg.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.UpdateRedPacketInfo(msg.roleId, msg.name, msg.job, msg.words);
        }

        /// <summary>
        /// On success the grabbed silver is shown before the mode is told through RobSuccess.
        /// </summary>
        private void Fun_91_11(INetData receiveData)
        {
            var msg = new ChainGrabPacketMsg_91_11();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketReplayControl_700"), msg.silver));
                RedPacketReplayMode.Instance.RobSuccess();
            }
        }

        private void Fun_91_12(INetData receiveData)
        {
            var msg = new ChainQuitMsg_91_12();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // When another player quits, only a toast with their name is shown. When the local
                // player quits, the mode is updated first and then the room view closes.
                if (msg.rid != MeVo.instance.Id)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketReplayControl_800"), msg.name));
                }
                else
                {
                    RedPacketReplayMode.Instance.QuitSuccess();
                    RedPacketReplayRoomView.Instance.CloseView();
                }
            }
        }

        /// <summary>
        /// The whole message is forwarded, so the mode decides which fields to use.
        /// </summary>
        private void Fun_91_13(INetData receiveData)
        {
            var msg = new ChainRoundResultMsg_91_13();
            msg.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.UpdateRoundResult(msg);
        }

        private void Fun_91_14(INetData receiveData)
        {
            var msg = new ChainStaticMsg_91_14();
            msg.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.UpdateEndInfo(msg);
        }

        /// <summary>
        /// A successful kick acts only when the kicked id is the local player, who is sent back
        /// from the room view to the enter view. Kicks of other players produce nothing here.
        /// </summary>
        private void Fun_91_15(INetData receiveData)
        {
            var msg = new ChainKickMsg_91_15();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                if (msg.rid == MeVo.instance.Id)
                {
                    MessageManager.Show(LanguageManager.GetWord("RedPacketReplayControl_900"));
                    RedPacketReplayRoomView.Instance.CloseView();
                    RedPacketReplayEnterView.Instance.OpenView();
                }
            }
        }

        private void Fun_91_16(INetData receiveData)
        {
            var msg = new ChainStartMsg_91_16();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// num is unsigned, so the check only rejects 0, and such a request is dropped without
        /// notice. The type goes out as a byte: Diam2Ingot is 1 and Ingot2Diam is 2.
        /// </summary>
        public void Exchange(ExchangeType type, uint num)
        {
            if (num <= 0) return;
            var buf = Module_91.write_91_1((byte)type, num);
            AppNet.gameNet.send(buf);
        }

        public void GetRoomInfo()
        {
            // The waiting view stays open until Fun_91_3 arrives and closes it.
            WaitingView.Instance.OpenView(true, null);
            var buf = Module_91.write_91_3();
            AppNet.gameNet.send(buf);
        }

        public void Exit()
        {
            var buf = Module_91.write_91_12();
            AppNet.gameNet.send(buf);
        }

        /// <summary>
        /// Joining needs at least 100 ingots. For example, with 80 ingots the player sees a notice
        /// and the exchange view opens. When its callback fires, the view closes and the same type
        /// and roomId are sent without checking the ingot count again. With 100 or more the request
        /// goes straight out.
        /// </summary>
        public void Join(JoinType type, ushort roomId)
        {
            if (RedPacketReplayMode.Instance.Ingot < 100)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketReplayControl_1000"), 100));
                RedPacketReplayExchangeView.Instance.Open();
                RedPacketReplayExchangeView.Instance.ExchangeCallBack = obj =>
                {
                    RedPacketReplayExchangeView.Instance.CloseView();
                    join(type, roomId);
                };
            }
            else
            {
                join(type, roomId);
            }
        }

        /// <summary>
        /// Sends the join request as it is, skipping the ingot check in Join.
        /// </summary>
        private void join(JoinType type, ushort roomId)
        {
            var buf = Module_91.write_91_4((byte)type, roomId);
            AppNet.gameNet.send(buf);
        }
        public void Invite(ushort roomId)
        {
            var buf = Module_91.write_91_5(roomId);
            AppNet.gameNet.send(buf);
        }
        /// <summary>
        /// Cancel and NotReady share the value 0, so both send the same byte.
        /// </summary>
        public void Ready(OprReady oType)
        {
            var buf = Module_91.write_91_6((byte)oType);
            AppNet.gameNet.send(buf);
        }

        public void Giving()
        {
            var buf = Module_91.write_91_8(string.Empty);
            AppNet.gameNet.send(buf);
        }

        public void Robbing()
        {
            var buf = Module_91.write_91_11();
            AppNet.gameNet.send(buf);
        }

        /// <summary>
        /// The role id goes into the request unchanged. The outcome arrives through Fun_91_15.
        /// </summary>
        public void Kick(ulong roleId)
        {
            var buf = Module_91.write_91_15(roleId);
            AppNet.gameNet.send(buf);
        }

        /// <summary>
        /// Only failures of the start request are reported back, through Fun_91_16.
        /// </summary>
        public void Begin()
        {
            var buf = Module_91.write_91_16();
            AppNet.gameNet.send(buf);
        }

        //-1-钻石兑换元宝 -2-元宝兑换钻石
        public enum ExchangeType
        {
            /// <summary>
            /// Ingot2Diam follows implicitly as 2.
            /// </summary>
            Diam2Ingot = 1,
            Ingot2Diam,
        }

        public enum OprReady
        { //准备状态
            Cancel = 0,
            Ready = 1,
            /// <summary>
            /// NotReady is an alias of Cancel. A switch or comparison on the value cannot tell the
            /// two apart.
            /// </summary>
            NotReady = Cancel,
        }

        public enum JoinType
        {
            /// <summary>
            /// Each value is sent as a byte in the join request.
            /// </summary>
            Normal = 1, Create = 2, Fast = 3,
        }
    }
}
