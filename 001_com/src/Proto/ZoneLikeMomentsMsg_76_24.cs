/*
 * Reads a ushort code, then a uint momentId, the same layout as the 19479 message; only getCode's
 * 19480 sets it apart.
 */
using System.IO;

namespace Proto
{
    public class ZoneLikeMomentsMsg_76_24 : BaseProto
    {
        public ZoneLikeMomentsMsg_76_24()
        {
        }

        public static int getCode()
        {
            return 19480;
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
