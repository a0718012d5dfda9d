/*
 * Decodes message 3627 (14 × 256 + 43), whose body is only a ushort result code.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltStrenRingMsg_14_43 : BaseProto
    {
        public static int getCode()
        {
            return 3627;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
