/*
 * Decodes three ushort fields, code, putonId and takeoffId, which read takes in that order.
 * getCode returns 0x7902, which is 121*256+2.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class HolyPutonMsg_121_2 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;
        public ushort putonId;
        public ushort takeoffId;

        public HolyPutonMsg_121_2()
        {
        }

        public static int getCode()
        {
            return 0x7902;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // putonId comes before takeoffId in the stream, so swapping these two lines would swap
            // the two ids.
            putonId = proto_util.readUShort(msdata);
            takeoffId = proto_util.readUShort(msdata);
        }
    }
}
