/*
 * Decodes message 3625 (14 × 256 + 41), whose body is a single uint stored in n.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltRingStrenTimesMsg_14_41 : BaseProto
    {
        public static int getCode()
        {
            return 3625;
        }

        public void read(MemoryStream msdata)
        {
            n = proto_util.readUInt(msdata);
        }

        public uint n;
    }
}
