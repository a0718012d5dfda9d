/*
 * Decodes a ushort code followed by a ushort takeoffId, read in that order. getCode returns
 * 0x7903, which is 121*256+3.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class HolyTakeoffMsg_121_3 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;
        public ushort takeoffId;

        public HolyTakeoffMsg_121_3()
        {
        }

        public static int getCode()
        {
            return 0x7903;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            takeoffId = proto_util.readUShort(msdata);
        }
    }
}
