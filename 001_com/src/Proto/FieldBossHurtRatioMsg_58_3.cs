/*
 * Decodes a single ushort ratio from a MemoryStream. getCode returns the constant 0x3a03, which is
 * 58 * 256 + 3.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class FieldBossHurtRatioMsg_58_3 : BaseProto
    {
        public ushort ratio;

        public static int getCode()
        {
            return 0x3a03;
        }

        public void read(MemoryStream msdata)
        {
            this.ratio = proto_util.readUShort(msdata);
        }
    }
}
