/*
 * Wraps one list of simple goods, and read and write delegate entirely to PGoodsSimple's list
 * helpers. Each reward is therefore a count-prefixed list inside an outer count-prefixed list.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// The goods a dungeon pass gave.
    /// </summary>
    [Serializable]
    public class PDungeonReward : BaseProto
    {
        /// <summary>
        /// Initialized here so read can append to it and write can send an empty list on a new
        /// instance.
        /// </summary>
        public List<PGoodsSimple> goods = new List<PGoodsSimple>();

        public void read(MemoryStream msdata)
        {
            PGoodsSimple.readLoop(msdata, goods);
        }

        public void write(MemoryStream msdata)
        {
            PGoodsSimple.writeLoop(msdata, goods);
        }

        public static void readLoop(MemoryStream msdata, List<PDungeonReward> p)
        {
            // Each new reward reads its own nested count before the next reward begins.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PDungeonReward v = new PDungeonReward();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDungeonReward> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PDungeonReward v in p)
            {
                v.write(msdata);
            }
        }
    }
}
