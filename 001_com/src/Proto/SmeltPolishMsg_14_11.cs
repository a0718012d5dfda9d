/*
 * Decodes message 3595 (14 × 256 + 11), whose body is a single ushort result code.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltPolishMsg_14_11 : BaseProto
    {
        public static int getCode()
        {
            return 3595;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
