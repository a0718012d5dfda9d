/*
 * Decodes message 3590 (14 × 256 + 6) as a ushort result code followed by a one-byte pos.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltStrenUpgradeMsg_14_6 : BaseProto
    {
        public static int getCode()
        {
            return 3590;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            pos = proto_util.readUByte(msdata);
        }

        public ushort code;
        public byte pos;
    }
}
