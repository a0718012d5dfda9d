/*
 * Decodes message 3635 as a ushort result code, a uint id, a one-byte state and a uint addRate,
 * and the reads must stay in this order to match the stream.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltStarSoulSmeltMsg_14_51 : BaseProto
    {
        public static int getCode()
        {
            return 3635;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            state = proto_util.readUByte(msdata);
            addRate = proto_util.readUInt(msdata);
        }

        public ushort code;
        public uint id;
        public byte state;
        public uint addRate;
    }
}
