using System.Collections.Generic;
using System.IO;
using System.Text;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Friend;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Private chat: one conversation a partner (PrivChatVo), the recent strangers, and which
    /// messages are unread. Update codes: 100 one message added (PrivChatEventRoleId says with whom),
    /// 101 a conversation's history replaced, UPDATA_STANGER the stranger list changed.
    /// </summary>
    public class PrivateChatMode : BaseMode<PrivateChatMode>
    {
        public readonly int UPDATA_STANGER = 102;

        public List<PStranger> StrangerList = new List<PStranger>();
        public ulong PrivChatEventRoleId;
        public ulong PrivChatOpenViewRoleId;

        private readonly List<PrivChatVo> privChats = new List<PrivChatVo>();
        private ulong pendingRoleId;
        private string pendingContent;
        private bool logDirty;

        public PrivChatVo findPrivChat(ulong roleId)
        {
            return privChats.Find(o => o.roleId == roleId);
        }

        public PStranger findStranger(ulong roleId)
        {
            return StrangerList.Find(o => o.roleId == roleId);
        }

        /// <summary>The next 10_2 reply for this partner with this text is the player's own message.</summary>
        public void SetPendingSend(ulong roleId, string content)
        {
            pendingRoleId = roleId;
            pendingContent = content;
        }

        /// <summary>
        /// A private message (10_2): the reply to the player's own send, or one from the partner. It
        /// is read at once when its conversation is open; a voice message keeps its key as content.
        /// </summary>
        public void AddPrivMsg(ChatPrivateChatMsg_10_2 msg)
        {
            string content = msg.soundLen > 0 ? msg.soundId : msg.content;
            bool isSelf = msg.roleId == pendingRoleId && msg.content == pendingContent;
            if (isSelf)
            {
                pendingRoleId = 0;
                pendingContent = null;
            }
            PrivChatRecord record = new PrivChatRecord();
            record.time = com.game.module.SystemData.ServerTime.Instance.Timestamp;
            record.soundLen = msg.soundLen;
            record.content = content;
            record.isSelf = isSelf;
            record.isRead = isSelf || msg.roleId == PrivChatOpenViewRoleId;
            record.senderCustomIcon = string.Empty;
            record.chatBeautifyTime = msg.chatBeautify;
            record.photoFrame = msg.photoFrame;
            record.chatBubble = msg.chatBubble;
            GetOrAddChat(msg.roleId).contentList.Add(record);
            logDirty = true;
            PrivChatEventRoleId = msg.roleId;
            DataUpdate(100);
        }

        /// <summary>Messages left while the player was away (10_23): the sender joins the strangers.</summary>
        public void AddOfflineWords(PStranger player, List<POfflineWords> list)
        {
            if (findStranger(player.roleId) == null && Singleton<FriendMode>.Instance.findFriend(player.roleId) == null)
            {
                StrangerList.Insert(0, player);
            }
            PrivChatVo chat = GetOrAddChat(player.roleId);
            foreach (POfflineWords words in list)
            {
                PrivChatRecord record = new PrivChatRecord();
                record.time = (int)words.sendTime;
                record.content = words.words;
                record.isRead = player.roleId == PrivChatOpenViewRoleId;
                record.chatBeautifyTime = words.chatBeautify;
                record.photoFrame = words.photoFrame;
                record.chatBubble = words.chatBubble;
                chat.contentList.Add(record);
            }
            logDirty = true;
            PrivChatEventRoleId = player.roleId;
            DataUpdate(101);
        }

        public void UpdateStrangers(List<PStranger> list)
        {
            StrangerList = list;
            DataUpdate(UPDATA_STANGER);
        }

        public void AddStranger(TalkVo vo)
        {
            if (findStranger(vo.roleId) != null)
            {
                return;
            }
            StrangerList.Insert(0, ToStranger(vo));
            DataUpdate(UPDATA_STANGER);
        }

        /// <summary>The partner the player just wrote to moves to the top of the recent list.</summary>
        public void AddStrangerSort(TalkVo vo)
        {
            PStranger stranger = findStranger(vo.roleId);
            if (stranger != null)
            {
                StrangerList.Remove(stranger);
            }
            StrangerList.Insert(0, stranger ?? ToStranger(vo));
            DataUpdate(UPDATA_STANGER);
        }

        private static PStranger ToStranger(TalkVo vo)
        {
            PStranger stranger = new PStranger();
            stranger.roleId = vo.roleId;
            stranger.name = vo.name;
            stranger.job = vo.job;
            stranger.lvl = vo.lvl;
            stranger.vip = vo.vip;
            stranger.fightPoint = vo.fightpoint;
            stranger.isOnline = vo.isOnline;
            stranger.customIcon = vo.customIcon;
            stranger.photoFrame = vo.photoFrame;
            stranger.isMuse = vo.muse;
            return stranger;
        }

        private PrivChatVo GetOrAddChat(ulong roleId)
        {
            PrivChatVo chat = findPrivChat(roleId);
            if (chat == null)
            {
                chat = new PrivChatVo();
                chat.roleId = roleId;
                privChats.Add(chat);
            }
            return chat;
        }

        public bool checkMsgUnRead(ulong roleId)
        {
            PrivChatVo chat = findPrivChat(roleId);
            return chat != null && chat.contentList.Exists(o => !o.isRead);
        }

        public void markMsgRead(PrivChatVo chat)
        {
            foreach (PrivChatRecord record in chat.contentList)
            {
                record.isRead = true;
            }
        }

        public bool haveUnReadMsg
        {
            get { return privChats.Exists(o => checkMsgUnRead(o.roleId)); }
        }

        public bool haveUnReadFriendMsg
        {
            get { return privChats.Exists(o => Singleton<FriendMode>.Instance.findFriend(o.roleId) != null && checkMsgUnRead(o.roleId)); }
        }

        public bool haveUnReadStrangerdMsg
        {
            get { return privChats.Exists(o => Singleton<FriendMode>.Instance.findFriend(o.roleId) == null && checkMsgUnRead(o.roleId)); }
        }

        /// <summary>Friends with unread messages first, then those on line, then by closeness.</summary>
        public int FriendSortFunc(PRelationInfo a, PRelationInfo b)
        {
            int unread = checkMsgUnRead(b.roleId).CompareTo(checkMsgUnRead(a.roleId));
            if (unread != 0)
            {
                return unread;
            }
            int online = b.isOnline.CompareTo(a.isOnline);
            return online != 0 ? online : b.intimate.CompareTo(a.intimate);
        }

        /// <summary>
        /// Writes the conversations to the player's chat log (persistent data, one line a message)
        /// when they changed since the last write, or always when forced.
        /// </summary>
        public void CheckWriteChatLog(bool force)
        {
            if (!logDirty && !force)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            foreach (PrivChatVo chat in privChats)
            {
                foreach (PrivChatRecord record in chat.contentList)
                {
                    text.Append(chat.roleId).Append('\t').Append(record.time).Append('\t').Append(record.isSelf ? 1 : 0)
                        .Append('\t').Append(record.soundLen).Append('\t').Append(record.content).Append('\n');
                }
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "privchat_" + MeVo.instance.Id + ".log"), text.ToString());
            logDirty = false;
        }
    }
}
