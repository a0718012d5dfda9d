/*
 * Decodes a single ushort code from a MemoryStream. getCode returns the constant 0x615, which is 6
 * * 256 + 21.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class TaskGetDrawRewardMsg_6_21 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 0x615;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
