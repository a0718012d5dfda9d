/*
 * Decodes message 3596 as a ushort result code followed by a uint id, read in that order.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltSavePolishMsg_14_12
    {
        public static int getCode()
        {
            return 3596;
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
