/*
 * Decodes one string name from a MemoryStream. name starts as string.Empty, and getCode returns
 * 0x3a06, which is 58 * 256 + 6.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class FieldBossTargetMsg_58_6 : BaseProto
    {
        public string name = string.Empty;

        public static int getCode()
        {
            return 0x3a06;
        }

        public void read(MemoryStream msdata)
        {
            this.name = proto_util.readString(msdata);
        }
    }
}
