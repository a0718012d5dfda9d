/*
 * Decodes a ushort id and then a byte type from a MemoryStream, in that order. getCode returns
 * 0x3a08.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class FieldBossFollowMsg_58_8 : BaseProto
    {
        public ushort id;
        public byte type;

        public static int getCode()
        {
            // 0x3a08 equals 58 * 256 + 8.
            return 0x3a08;
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUShort(msdata);
            this.type = proto_util.readUByte(msdata);
        }
    }
}
