/*
 * Reads a ushort code, then a uint id, the same layout as the 19479 message; getCode here gives
 * 19465, which is 76 * 256 + 9.
 */
using System.IO;

namespace Proto
{
    public class ZoneDeleteMessageMsg_76_9 : BaseProto
    {
        public ZoneDeleteMessageMsg_76_9()
        {
        }

        public static int getCode()
        {
            return 19465;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }

        public ushort code;
        public uint id;
    }
}
