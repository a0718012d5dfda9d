/*
 * Decodes a byte state and then a ushort time from a MemoryStream. getCode returns 0x3b01, which
 * is 59 * 256 + 1.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class PvpLdStateMsg_59_1 : BaseProto
    {
        public byte state;
        public ushort time;

        public static int getCode()
        {
            return 0x3b01;
        }

        public void read(MemoryStream msdata)
        {
            this.state = proto_util.readUByte(msdata);
            this.time = proto_util.readUShort(msdata);
        }
    }
}
