/*
 * Serializes one day of a login activity as two bytes, day then state, followed by a reward list
 * handled by PGoodsSimple's loop methods. Lists of such days are read or written behind a short
 * count.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// One day of a login activity: its state and reward.
    /// </summary>
    [Serializable]
    public class PLoginActivityState : BaseProto
    {
        /// <summary>
        /// day is a single byte, so day numbers above 255 cannot be carried.
        /// </summary>
        public byte day;
        public byte state;
        public List<PGoodsSimple> reward = new List<PGoodsSimple>();

        public void read(MemoryStream msdata)
        {
            day = proto_util.readUByte(msdata);
            state = proto_util.readUByte(msdata);
            PGoodsSimple.readLoop(msdata, reward);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, day);
            proto_util.writeUByte(msdata, state);
            PGoodsSimple.writeLoop(msdata, reward);
        }

        public static void readLoop(MemoryStream msdata, List<PLoginActivityState> p)
        {
            // Each decoded day, with its reward list, is appended to p in stream order.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PLoginActivityState v = new PLoginActivityState();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PLoginActivityState> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PLoginActivityState v in p)
            {
                v.write(msdata);
            }
        }
    }
}
