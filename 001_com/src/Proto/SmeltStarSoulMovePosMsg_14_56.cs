/*
 * Decodes message 3640 (14 × 256 + 56), carrying only a ushort result code.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltStarSoulMovePosMsg_14_56 : BaseProto
    {
        public static int getCode()
        {
            return 3640;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
