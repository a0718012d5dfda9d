/*
 * Decodes message 3585 (14 × 256 + 1): a ushort result code, a one-byte pos, a result flag via
 * readBool, a ushort stren and a one-byte strenRate, in that order.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltStrenMsg_14_1 : BaseProto
    {
        public static int getCode()
        {
            return 3585;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            pos = proto_util.readUByte(msdata);
            result = proto_util.readBool(msdata);
            stren = proto_util.readUShort(msdata);
            strenRate = proto_util.readUByte(msdata);
        }

        public ushort code;
        public byte pos;
        public bool result;
        public ushort stren;
        public byte strenRate;
    }
}
