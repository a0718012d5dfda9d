/*
 * Decodes a ushort code and then a uint id from a MemoryStream. getCode returns 0x61d, which is 6
 * * 256 + 29.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class TaskGetChapterRewardMsg_6_29 : BaseProto
    {
        public ushort code;
        public uint id;

        public static int getCode()
        {
            return 0x61d;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }
}
