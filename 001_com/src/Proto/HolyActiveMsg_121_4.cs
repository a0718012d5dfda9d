/*
 * Decodes a message that holds a single ushort code; getCode returns 0x7904, which is 121*256+4.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class HolyActiveMsg_121_4 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;

        public HolyActiveMsg_121_4()
        {
        }

        public static int getCode()
        {
            return 0x7904;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
