/*
 * Reads a ushort code followed by a uint momentId; getCode returns 19479, which is 76 * 256 + 23.
 */
using System.IO;

namespace Proto
{
    public class ZoneDelMomentsMsg_76_23 : BaseProto
    {
        public ZoneDelMomentsMsg_76_23()
        {
        }

        public static int getCode()
        {
            return 19479;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            momentId = proto_util.readUInt(msdata);
        }

        public ushort code;
        public uint momentId;
    }
}
