/*
 * Decodes message 3596 as a ushort result code, then two single bytes, pos and polishLvl, read in
 * that fixed order.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltPolishUpgradeMsg_14_12
    {
        public static int getCode()
        {
            return 3596;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            pos = proto_util.readUByte(msdata);
            polishLvl = proto_util.readUByte(msdata);
        }

        public ushort code;
        public byte pos;
        public byte polishLvl;
    }
}
