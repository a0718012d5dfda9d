/*
 * Decodes message 3642 from a stream: a ushort result code, a uint id, then a one-byte carveColor,
 * consumed strictly in that order.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltStarSoulCarveMsg_14_58 : BaseProto
    {
        public static int getCode()
        {
            return 3642;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            carveColor = proto_util.readUByte(msdata);
        }

        public ushort code;
        public uint id;
        public byte carveColor;
    }
}
