/*
 * Reads a ushort code, then uint hot and uint giftNum in that order; getCode returns 19461, which
 * is 76 * 256 + 5.
 */
using System.IO;

namespace Proto
{
    public class ZoneLikeMsg_76_5 : BaseProto
    {
        public ZoneLikeMsg_76_5()
        {
        }

        public static int getCode()
        {
            return 19461;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            hot = proto_util.readUInt(msdata);
            giftNum = proto_util.readUInt(msdata);
        }

        public ushort code;
        public uint hot;
        public uint giftNum;
    }
}
