/*
 * Decodes message 3587 as five fields in fixed order: ushort code, uint pos, ushort refineStar,
 * one-byte state, uint addRate.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltRefineMsg_14_3 : BaseProto
    {
        public static int getCode()
        {
            return 3587;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // Here pos is read as a uint, while other messages in this group read pos as a single
            // byte.
            pos = proto_util.readUInt(msdata);
            refineStar = proto_util.readUShort(msdata);
            state = proto_util.readUByte(msdata);
            addRate = proto_util.readUInt(msdata);
        }

        public ushort code;
        public uint pos;
        public ushort refineStar;
        public byte state;
        public uint addRate;
    }
}
