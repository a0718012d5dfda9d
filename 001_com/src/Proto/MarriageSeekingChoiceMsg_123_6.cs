/*
 * Decodes a message that carries one ushort code; getCode returns 0x7B06, which is 123*256+6,
 * matching the 123_6 suffix.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class MarriageSeekingChoiceMsg_123_6 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;

        public MarriageSeekingChoiceMsg_123_6()
        {
        }

        public static int getCode()
        {
            return 0x7B06;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
