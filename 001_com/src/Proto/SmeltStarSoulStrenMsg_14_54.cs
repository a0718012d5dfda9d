/*
 * Decodes message 3638 as a ushort result code, a one-byte pos, a ushort lvl and a uint exp, read
 * in that order, because changing it would shift every later field.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltStarSoulStrenMsg_14_54 : BaseProto
    {
        public static int getCode()
        {
            return 3638;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            pos = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            exp = proto_util.readUInt(msdata);
        }

        public ushort code;
        public byte pos;
        public ushort lvl;
        public uint exp;
    }
}
