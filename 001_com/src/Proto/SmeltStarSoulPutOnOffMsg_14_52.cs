/*
 * Decodes message 3636 (14 × 256 + 52), whose body is only a ushort result code.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltStarSoulPutOnOffMsg_14_52 : BaseProto
    {
        public static int getCode()
        {
            return 3636;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
