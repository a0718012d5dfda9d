/*
 * Decodes message 3594 (14 × 256 + 10), and the body carries only a ushort result code.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltPolishUpgradeMsg_14_10 : BaseProto
    {
        public static int getCode()
        {
            return 3594;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
