/*
 * Decodes a ushort code and then a byte cd from a MemoryStream. getCode returns 0x3b0a, which is
 * 59 * 256 + 10.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class PvpLdStartMatchMsg_59_10 : BaseProto
    {
        public ushort code;
        public byte cd;

        public static int getCode()
        {
            return 0x3b0a;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.cd = proto_util.readUByte(msdata);
        }
    }
}
