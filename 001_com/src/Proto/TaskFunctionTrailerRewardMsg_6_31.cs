/*
 * Decodes a ushort code and then a byte id from a MemoryStream. getCode returns 0x61f, which is 6
 * * 256 + 31.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class TaskFunctionTrailerRewardMsg_6_31 : BaseProto
    {
        public ushort code;
        public byte id;

        public static int getCode()
        {
            return 0x61f;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUByte(msdata);
        }
    }
}
