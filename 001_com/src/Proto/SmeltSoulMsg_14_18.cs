/*
 * Decodes message 3602, whose body is one uint value stored in soul, with no result code.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltSoulMsg_14_18 : BaseProto
    {
        public static int getCode()
        {
            return 3602;
        }

        public void read(MemoryStream msdata)
        {
            soul = proto_util.readUInt(msdata);
        }

        public uint soul;
    }
}
