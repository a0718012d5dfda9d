/*
 * Decodes message 3637 (14 × 256 + 53), and its body holds just a ushort result code.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltStarSoulOneKeyPutOnOffMsg_14_53 : BaseProto
    {
        public static int getCode()
        {
            return 3637;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
