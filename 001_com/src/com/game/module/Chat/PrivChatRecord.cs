/*
 * Holds one message in a two-person chat, with sound length, read state, sender flag and display
 * styling; the icon starts empty rather than null.
 */
using System;

namespace Com.Game.Module.Chat
{
    //两人的每条聊天记录
    public class PrivChatRecord
    {
        public int time;
        public byte soundLen;
        public string content;
        public Boolean isSelf;
        public Boolean isRead;
        public string senderCustomIcon;
        public byte chatBeautifyTime;
        public UInt16 photoFrame;
        public UInt16 chatBubble;

        public PrivChatRecord()
        {
            senderCustomIcon = string.Empty;
        }
    }
}
