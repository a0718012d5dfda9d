/*
 * Decodes a ushort code and then a uint taskId from a MemoryStream. getCode returns 0x603, which
 * is 6 * 256 + 3.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class TaskGiveUpMsg_6_3 : BaseProto
    {
        public ushort code;
        public uint taskId;

        public static int getCode()
        {
            return 0x603;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.taskId = proto_util.readUInt(msdata);
        }
    }
}
