/*
 * Decodes message 3606 from a stream as a ushort result code followed by a uint id.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltRemoveMsg_14_22 : BaseProto
    {
        public static int getCode()
        {
            return 3606;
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
