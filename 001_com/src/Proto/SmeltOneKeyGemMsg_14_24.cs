/*
 * Decodes message 3608 (14 × 256 + 24) from a stream: a ushort result code, a uint id, then a
 * one-byte opt, read in that order.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltOneKeyGemMsg_14_24 : BaseProto
    {
        public static int getCode()
        {
            return 3608;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            opt = proto_util.readUByte(msdata);
        }

        public ushort code;
        public uint id;
        public byte opt;
    }
}
