/*
 * Decodes a single ushort code from a MemoryStream. getCode returns the constant 0x3b0b, which is
 * 59 * 256 + 11.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class PvpLdCancelMatchMsg_59_11 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 0x3b0b;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
