/*
 * Decodes a room invitation: a result code and room id, then the inviting role's identity and chat
 * styling fields. read must keep this exact order, because each field starts where the previous
 * one ended.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// An invitation to a room, shown as a chat line from the inviting role (fields in the order of PChatCache).
    /// </summary>
    public class ChainInviteMsg_91_5 : BaseProto
    {
        public ushort code;
        public ushort roomId;
        public ulong roleId;
        /// <summary>
        /// name and customIcon start empty, so before read runs they hold empty strings rather than
        /// null.
        /// </summary>
        public string name = string.Empty;
        public byte sex;
        public byte job;
        public ushort lvl;
        public byte vip;
        public string customIcon = string.Empty;
        public byte chatBeautify;
        public ushort photoFrame;
        public ushort chatBubble;

        public static int getCode()
        {
            // By module * 256 + sub, 91 * 256 + 5 = 23301.
            return 23301;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            roomId = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            sex = proto_util.readUByte(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            vip = proto_util.readUByte(msdata);
            customIcon = proto_util.readString(msdata);
            chatBeautify = proto_util.readUByte(msdata);
            photoFrame = proto_util.readUShort(msdata);
            chatBubble = proto_util.readUShort(msdata);
        }
    }
}
