/*
 * Decodes a message describing one role: its id, name, fight point, sex, job, level, vip, a room
 * id, a custom icon and three chat display values. All of these are read in one fixed sequence,
 * and getCode returns 0x5214.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class PvpPkInviteMsg_82_20 : BaseProto
    {
        public byte chatType;
        public ulong roleId;
        /// <summary>
        /// Both string fields start as string.Empty, so they are non-null before read has run.
        /// </summary>
        public string name = string.Empty;
        public ulong fightPoint;
        public byte sex;
        public byte job;
        public ushort lvl;
        public byte vip;
        public uint roomId;
        public string customIcon = string.Empty;
        public byte chatBeautify;
        public ushort photoFrame;
        public ushort chatBubble;

        [Inject]
        public static int getCode()
        {
            return 0x5214;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            // The read order must match the sender's field order exactly, because each call
            // advances the same stream. Moving one line misaligns every field after it.
            this.chatType = proto_util.readUByte(msdata);
            this.roleId = proto_util.readULong(msdata);
            this.name = proto_util.readString(msdata);
            this.fightPoint = proto_util.readULong(msdata);
            this.sex = proto_util.readUByte(msdata);
            this.job = proto_util.readUByte(msdata);
            this.lvl = proto_util.readUShort(msdata);
            this.vip = proto_util.readUByte(msdata);
            this.roomId = proto_util.readUInt(msdata);
            this.customIcon = proto_util.readString(msdata);
            this.chatBeautify = proto_util.readUByte(msdata);
            this.photoFrame = proto_util.readUShort(msdata);
            this.chatBubble = proto_util.readUShort(msdata);
        }
    }
}
