/*
 * Binds the server's chat commands to handlers and routes each decoded message into the chat
 * state. Every handler builds the matching message type and reads it from the packet's stream.
 * When the message has a code field, a non-zero code is shown and the handler stops; otherwise the
 * fields go to ChatMode or PrivateChatMode, whose update events the chat views follow. Dice and
 * equipment messages are turned into ChatVo entries here and added both to the channel's list and
 * to the main view's line. The outgoing methods build module 10 messages and send them on the game
 * connection.
 */
using com.game;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Chat, module 10 (10_n is command 2560 + n): puts the server's chat messages into ChatMode and
    /// PrivateChatMode and sends the chat requests ChatMode does not send itself. A reply with an
    /// error code is shown and changes nothing.
    /// </summary>
    public class ChatControl : BaseControl<ChatControl>
    {
        /// <summary>
        /// Each command is 10 × 256 + n for message 10_n, so 2581 = 2560 + 21 reaches Fun_10_21 and
        /// 2613 = 2560 + 53 reaches Fun_10_53.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(2561, Fun_10_1);
            AppNet.main.addCMD(2562, Fun_10_2);
            AppNet.main.addCMD(2563, Fun_10_3);
            AppNet.main.addCMD(2566, Fun_10_6);
            AppNet.main.addCMD(2570, Fun_10_10);
            AppNet.main.addCMD(2580, Fun_10_20);
            AppNet.main.addCMD(2581, Fun_10_21);
            AppNet.main.addCMD(2582, Fun_10_22);
            AppNet.main.addCMD(2583, Fun_10_23);
            AppNet.main.addCMD(2595, Fun_10_35);
            AppNet.main.addCMD(2596, Fun_10_36);
            AppNet.main.addCMD(2597, Fun_10_37);
            AppNet.main.addCMD(2600, Fun_10_40);
            AppNet.main.addCMD(2610, Fun_10_50);
            AppNet.main.addCMD(2612, Fun_10_52);
            AppNet.main.addCMD(2613, Fun_10_53);
        }

        /// <summary>The reply to a public message or horn: only an error is shown.</summary>
        private void Fun_10_1(INetData data)
        {
            ChatReqMsg_10_1 msg = new ChatReqMsg_10_1();
            msg.read(data.GetMemoryStream());
            // Nothing follows, so no return is needed: a zero code does nothing.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_10_2(INetData data)
        {
            ChatPrivateChatMsg_10_2 msg = new ChatPrivateChatMsg_10_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The whole message is handed over, sender and text together.
            Singleton<PrivateChatMode>.Instance.AddPrivMsg(msg);
        }

        /// <summary>A line of a channel, as its sender typed it.</summary>
        private void Fun_10_3(INetData data)
        {
            ChatPublicChatMsg_10_3 msg = new ChatPublicChatMsg_10_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The sender's fields are passed one by one, in the order AddMsg takes them.
            Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.roleName, msg.roleSex, msg.roleJob, msg.roleLvl, msg.roleVip, msg.content, msg.chatType, msg.customIcon, false, msg.chatBeautify, msg.photoFrame, msg.chatBubble);
        }

        /// <summary>A broadcast of the game masters: the scrolling line of the main view.</summary>
        private void Fun_10_6(INetData data)
        {
            ChatSysAnounceMsg_10_6 msg = new ChatSysAnounceMsg_10_6();
            msg.read(data.GetMemoryStream());
            // This message has no code check: its content always reaches the main view.
            Singleton<ChatMode>.Instance.UpdateMainChatSys(msg.content);
        }

        private void Fun_10_10(INetData data)
        {
            ChatBasicInfoReqMsg_10_10 msg = new ChatBasicInfoReqMsg_10_10();
            msg.read(data.GetMemoryStream());
            // No code is read here: the whole reply is passed on.
            Singleton<ChatMode>.Instance.UpdateOtherInfo(msg);
        }

        /// <summary>Where voice messages are kept, and the key to reach them.</summary>
        private void Fun_10_20(INetData data)
        {
            ChatSoundConfigMsg_10_20 msg = new ChatSoundConfigMsg_10_20();
            msg.read(data.GetMemoryStream());
            // Both values are replaced by every 10_20, so the last message received wins.
            Singleton<ChatMode>.Instance.SoundUrl = msg.soundUrl;
            Singleton<ChatMode>.Instance.Token = msg.soundKey;
        }

        /// <summary>A dice roll: a message of its channel whose roll is the point thrown.</summary>
        private void Fun_10_21(INetData data)
        {
            ChatRollDiceMsg_10_21 msg = new ChatRollDiceMsg_10_21();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The entry comes from ChatVoFactory and is filled field by field. Its content stays
            // empty because the point thrown travels in roll.
            ChatVo vo = ChatVoFactory.GetChatVo();
            vo.chatType = msg.chatType;
            vo.senderId = msg.roleId;
            vo.senderName = msg.roleName;
            vo.senderJob = msg.roleJob;
            vo.senderLvl = msg.roleLvl;
            vo.senderSex = msg.roleSex;
            vo.senderVip = msg.roleVip;
            vo.camp = msg.roleCamp;
            vo.roll = msg.point;
            vo.content = string.Empty;
            vo.senderCustomIcon = msg.customIcon;
            vo.chatBeautifyTime = msg.chatBeautify;
            vo.photoFrame = msg.photoFrame;
            vo.chatBubble = msg.chatBubble;
            vo.musetype = msg.isMuse;
            // Added to the channel's list first, then to the main view's line, so both show the
            // same entry.
            Singleton<ChatMode>.Instance.AddChatMsg(vo);
            Singleton<ChatMode>.Instance.UpdateMainChatContent(vo);
        }

        private void Fun_10_22(INetData data)
        {
            ChatStangerMsg_10_22 msg = new ChatStangerMsg_10_22();
            msg.read(data.GetMemoryStream());
            // The list is handed over as received.
            Singleton<PrivateChatMode>.Instance.UpdateStrangers(msg.list);
        }

        private void Fun_10_23(INetData data)
        {
            ChatOfflineWordsMsg_10_23 msg = new ChatOfflineWordsMsg_10_23();
            msg.read(data.GetMemoryStream());
            // The offline words are passed together with the player they came from.
            Singleton<PrivateChatMode>.Instance.AddOfflineWords(msg.player, msg.list);
        }

        private void Fun_10_35(INetData data)
        {
            ChatBlockListMsg_10_35 msg = new ChatBlockListMsg_10_35();
            msg.read(data.GetMemoryStream());
            Singleton<ChatMode>.Instance.UpdateBlockList(msg.list);
        }

        private void Fun_10_36(INetData data)
        {
            ChatBlockMsg_10_36 msg = new ChatBlockMsg_10_36();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the role id is known here, so null is passed as the second argument.
            Singleton<ChatMode>.Instance.AddRoleToBlockList(msg.roleId, null);
        }

        private void Fun_10_37(INetData data)
        {
            ChatBlockCancelMsg_10_37 msg = new ChatBlockCancelMsg_10_37();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ChatMode>.Instance.RemoveRoleFromBlockList(msg.roleId);
        }

        private void Fun_10_40(INetData data)
        {
            ChatCustomErrorMsg_10_40 msg = new ChatCustomErrorMsg_10_40();
            msg.read(data.GetMemoryStream());
            // The server sends ready text here, so MessageManager shows it as it is instead of
            // looking it up by code.
            MessageManager.ShowError(msg.text);
        }

        /// <summary>
        /// A player shows a piece of equipment: a message of its channel whose text links to it
        /// ([url=showEquipt#role#id]).
        /// </summary>
        private void Fun_10_50(INetData data)
        {
            ChatShowMsg_10_50 msg = new ChatShowMsg_10_50();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            ChatVo vo = ChatVoFactory.GetChatVo();
            vo.chatType = msg.chatType;
            vo.senderId = msg.roleId;
            vo.senderName = msg.name;
            vo.senderSex = msg.sex;
            vo.senderJob = msg.job;
            vo.senderLvl = msg.lvl;
            vo.senderVip = msg.vip;
            vo.senderCustomIcon = msg.customIcon;
            vo.chatBeautifyTime = msg.chatBeautify;
            vo.photoFrame = msg.photoFrame;
            vo.chatBubble = msg.chatBubble;
            vo.musetype = msg.isMuse;
            vo.isSpecial = true;
            // With role 42, item 7 and goods 1001 the content is [url=TAG#42#7][1001][/url], where
            // TAG is ChatConstant.LINK_TAG_EQUIPT. The link carries the owner and the item; the
            // visible text is the goods id.
            vo.content = string.Format("[url={0}#{1}#{2}][{3}][/url]", ChatConstant.LINK_TAG_EQUIPT, msg.roleId, msg.id, msg.goodsId);
            // The indexer overwrites an earlier id kept for the same name instead of failing on a
            // duplicate key.
            Singleton<ChatMode>.Instance.nameToIdDic[msg.name] = msg.roleId;
            Singleton<ChatMode>.Instance.AddChatMsg(vo);
            Singleton<ChatMode>.Instance.UpdateMainChatContent(vo);
        }

        /// <summary>The reply to the player's praise: the praised thing shows one more.</summary>
        private void Fun_10_52(INetData data)
        {
            ChatPraiseMsg_10_52 msg = new ChatPraiseMsg_10_52();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The type and id go as one array, so listeners of UPDATE_PRAISE2 read them as [type,
            // id].
            Singleton<ChatMode>.Instance.DataUpdateWithParam(Singleton<ChatMode>.Instance.UPDATE_PRAISE2, new uint[] { msg.type, msg.id });
        }

        /// <summary>A praise count changed: an equipment's (type 1) count is kept on its goods.</summary>
        private void Fun_10_53(INetData data)
        {
            ChatUpdatePraiseMsg_10_53 msg = new ChatUpdatePraiseMsg_10_53();
            msg.read(data.GetMemoryStream());
            // Other types are not stored here; only the event below reaches them.
            if (msg.type == 1)
            {
                PGoods goods = GoodsConst.GetEquipPGoodsInfoById(msg.id);
                // An equipment not found among the player's goods is skipped, but the event is
                // still raised.
                if (goods != null)
                {
                    goods.praise = msg.praise;
                }
            }
            Singleton<ChatMode>.Instance.DataUpdateWithParam(Singleton<ChatMode>.Instance.UPDATE_PRAISE, new uint[] { msg.type, msg.id });
        }

        /// <summary>Opens the chat window, on the team channel when asked.</summary>
        public void OpenChatUI(bool team)
        {
            if (team)
            {
                Singleton<ChatView>.Instance.OpenTeamChatView();
            }
            else
            {
                Singleton<ChatView>.Instance.OpenView();
            }
        }

        public void ReqShowEquip(uint goodsId, ChatType chatType)
        {
            // The cast keeps only the low byte of the ChatType value, which is what the message
            // carries.
            AppNet.gameNet.send(Module_10.write_10_50((byte)chatType, goodsId));
        }

        public void ReqParise(ulong roleId, byte type, uint id)
        {
            // Only sends; the answer arrives as 10_52 in Fun_10_52.
            AppNet.gameNet.send(Module_10.write_10_52(roleId, type, id));
        }
    }
}
