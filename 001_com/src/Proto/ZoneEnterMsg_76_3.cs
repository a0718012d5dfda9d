/*
 * Reads a single ushort code as the full message body; getCode's 19459 equals 76 * 256 + 3.
 */
using System.IO;

namespace Proto
{
    public class ZoneEnterMsg_76_3 : BaseProto
    {
        public ZoneEnterMsg_76_3()
        {
        }

        public static int getCode()
        {
            return 19459;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
