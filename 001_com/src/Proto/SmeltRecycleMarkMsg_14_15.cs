/*
 * Decodes message 3599 into a ushort result code followed by a uint id, in the order the stream
 * carries them.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltRecycleMarkMsg_14_15 : BaseProto
    {
        public static int getCode()
        {
            return 3599;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }

        public ushort code;
        public uint id;
    }
}
