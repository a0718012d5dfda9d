/*
 * Carries one drawn goods entry between a MemoryStream and three fields and frames lists of
 * entries with a 16-bit count. It copies an entry either by memberwise clone or by writing it out
 * and reading it back.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    /// <summary>
    /// Wire layout is goodsId, num, color, in that order. read and write must keep to the same
    /// sequence.
    /// </summary>
    [Serializable]
    public class PTreasureBagDraw : BaseProto
    {
        public uint goodsId;
        public uint num;
        /// <summary>
        /// color is one byte, so only values 0 to 255 fit.
        /// </summary>
        public byte color;

        public void read(MemoryStream msdata)
        {
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUInt(msdata);
            color = proto_util.readUByte(msdata);
        }

        public PTreasureBagDraw ShallowCopy()
        {
            return (PTreasureBagDraw)MemberwiseClone();
        }

        public PTreasureBagDraw DeepCopy()
        {
            // The stream exists only for this copy; Position is reset to 0 so read decodes from
            // goodsId onward.
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0L;
            PTreasureBagDraw copy = new PTreasureBagDraw();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUInt(msdata, num);
            proto_util.writeUByte(msdata, color);
        }

        public static void readLoop(MemoryStream msdata, List<PTreasureBagDraw> p)
        {
            // Records are appended to p, and a count of zero or below reads none.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTreasureBagDraw item = new PTreasureBagDraw();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTreasureBagDraw> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTreasureBagDraw item in p)
            {
                item.write(msdata);
            }
        }
    }
}
