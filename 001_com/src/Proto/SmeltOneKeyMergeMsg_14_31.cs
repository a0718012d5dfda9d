/*
 * Decodes message 3615 (14 × 256 + 31), whose body is only a ushort result code.
 */
using System.IO;
using Proto;

namespace Proto
{
    // 一键合成
    public class SmeltOneKeyMergeMsg_14_31 : BaseProto
    {
        public static int getCode()
        {
            return 3615;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
