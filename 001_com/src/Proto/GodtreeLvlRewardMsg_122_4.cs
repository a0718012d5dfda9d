/*
 * Decodes a three-field message: a uint code, a ushort id and a byte lvl, read in that fixed order
 * from one stream.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class GodtreeLvlRewardMsg_122_4 : BaseProto
    {
        //=====auto create don't modify=====
        public uint code;
        public ushort id;
        public byte lvl;

        public GodtreeLvlRewardMsg_122_4()
        {
        }

        public static int getCode()
        {
            return 0x7a04;
        }

        public void read(MemoryStream msdata)
        {
            // Each read advances the same stream, so reordering these three lines would misalign
            // every later field.
            code = proto_util.readUInt(msdata);
            id = proto_util.readUShort(msdata);
            lvl = proto_util.readUByte(msdata);
        }
    }
}
