/*
 * Decodes message 3633 (14 × 256 + 49), holding only a ushort result code.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltPrefixMsg_14_49 : BaseProto
    {
        public static int getCode()
        {
            return 3633;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
