namespace Com.Game.Module.Chat
{
    /// <summary>
    /// One chat message as the channel lists keep it: sender, channel (a ChatType value), text or
    /// voice key, and the sender's cosmetics. senderId 1 marks a system notice; roll above 0 a dice roll.
    /// </summary>
    public class ChatVo
    {
        public uint id;
        public int time;
        public byte chatType;
        public ulong senderId;
        public ushort serverId;
        public string senderName;
        public byte senderSex;
        public byte senderJob;
        public ushort senderLvl;
        public byte senderVip;
        public string senderCustomIcon;
        public byte nationId;
        public byte camp;
        public string content;
        public byte roll;
        public string sound;
        public byte soundLen;
        public bool isSpecial;
        public byte chatBeautifyTime;
        public ushort photoFrame;
        public ushort chatBubble;
        public byte musetype;
    }
}
