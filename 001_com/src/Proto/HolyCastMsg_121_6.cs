/*
 * Decodes three ushort values, code, id and lvl, which read takes from the stream in that order.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class HolyCastMsg_121_6 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;
        public ushort id;
        public ushort lvl;

        public HolyCastMsg_121_6()
        {
        }

        public static int getCode()
        {
            return 0x7906;
        }

        public void read(MemoryStream msdata)
        {
            // This order must match the field order in the stream, since each call consumes the
            // next value.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUShort(msdata);
            lvl = proto_util.readUShort(msdata);
        }
    }
}
