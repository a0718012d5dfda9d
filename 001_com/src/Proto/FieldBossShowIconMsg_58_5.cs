/*
 * Decodes a single bool show flag from a MemoryStream. getCode returns the constant 0x3a05, which
 * is 58 * 256 + 5.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class FieldBossShowIconMsg_58_5 : BaseProto
    {
        public bool show;

        public static int getCode()
        {
            return 0x3a05;
        }

        public void read(MemoryStream msdata)
        {
            this.show = proto_util.readBool(msdata);
        }
    }
}
