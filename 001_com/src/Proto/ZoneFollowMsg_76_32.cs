/*
 * Reads a ushort code, then a ulong roleId; getCode returns 19488, which is 76 * 256 + 32.
 */
using System.IO;

namespace Proto
{
    public class ZoneFollowMsg_76_32 : BaseProto
    {
        public ZoneFollowMsg_76_32()
        {
        }

        public static int getCode()
        {
            return 19488;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
        }

        public ushort code;
        public ulong roleId;
    }
}
