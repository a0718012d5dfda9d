/*
 * Decodes a message that carries one ushort code; getCode returns 0x7B03, which is 123*256+3, the
 * pair in the class suffix.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class MarriageSeekingCancelMsg_123_3 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;

        public MarriageSeekingCancelMsg_123_3()
        {
        }

        public static int getCode()
        {
            return 0x7B03;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
