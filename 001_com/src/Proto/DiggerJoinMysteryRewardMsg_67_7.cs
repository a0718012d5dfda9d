/*
 * Decodes times and maxTimes as two ushorts, then a list of PGoodsSimple items into reward.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class DiggerJoinMysteryRewardMsg_67_7 : BaseProto
    {
        public ushort times;
        public ushort maxTimes;
        public List<PGoodsSimple> reward;

        public DiggerJoinMysteryRewardMsg_67_7()
        {
            this.reward = new List<PGoodsSimple>();
        }

        public static int getCode() => 
            0x4307;

        public void read(MemoryStream msdata)
        {
            // The two ushorts are read before the reward list, matching the order the bytes arrive
            // in; swapping these reads would shift every later value.
            this.times = proto_util.readUShort(msdata);
            this.maxTimes = proto_util.readUShort(msdata);
            PGoodsSimple.readLoop(msdata, this.reward);
        }
    }
}
