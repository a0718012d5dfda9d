/*
 * Decodes a ushort code and a byte times, read in that order; getCode returns 0x7806, which is
 * 120*256+6.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class TreasureBagGetExtraRewardMsg_120_6 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;
        public byte times;

        public TreasureBagGetExtraRewardMsg_120_6()
        {
        }

        public static int getCode()
        {
            return 0x7806;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            times = proto_util.readUByte(msdata);
        }
    }
}
