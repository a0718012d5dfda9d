/*
 * Decodes message 3608 into a ushort result code followed by a uint id, and the fields must be
 * read in this order.
 */
using System.IO;
using Proto;

namespace Proto
{
    // 一键镶嵌
    public class SmeltOneKeyInlayMsg_14_24
    {
        public static int getCode()
        {
            return 3608;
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
