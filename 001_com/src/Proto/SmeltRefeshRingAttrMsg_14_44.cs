/*
 * Decodes message 3628 (14 × 256 + 44), and its body is just a ushort result code.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltRefeshRingAttrMsg_14_44 : BaseProto
    {
        public static int getCode()
        {
            return 3628;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
