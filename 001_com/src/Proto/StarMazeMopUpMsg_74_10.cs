/*
 * Reads a ushort code followed by a byte times; the two reads must stay in this order to match the
 * stream layout.
 */
using System.IO;

namespace Proto
{
    public class StarMazeMopUpMsg_74_10 : BaseProto
    {
        public StarMazeMopUpMsg_74_10()
        {
        }

        public static int getCode()
        {
            return 18954;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            times = proto_util.readUByte(msdata);
        }

        public ushort code;
        public byte times;
    }
}
