/*
 * Serialises a small record of times, goodsId, num and state, read and written in that order, with
 * list helpers that prefix a signed 16-bit count. Because it has no reference fields, ShallowCopy
 * and DeepCopy give equivalent results; DeepCopy still goes through write and read, so it depends
 * on those two staying in step.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [Serializable]
    public class PTreaExtraReward : BaseProto
    {
        public byte times;
        public uint goodsId;
        public byte num;
        public byte state;

        public void read(MemoryStream msdata)
        {
            // Only goodsId is read as an unsigned int; the other three fields are single bytes, so
            // each of them holds only values from 0 to 255.
            times = proto_util.readUByte(msdata);
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUByte(msdata);
            state = proto_util.readUByte(msdata);
        }

        public PTreaExtraReward ShallowCopy()
        {
            return (PTreaExtraReward)MemberwiseClone();
        }

        public PTreaExtraReward DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0L;
            PTreaExtraReward copy = new PTreaExtraReward();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, times);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUByte(msdata, num);
            proto_util.writeUByte(msdata, state);
        }

        public static void readLoop(MemoryStream msdata, List<PTreaExtraReward> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTreaExtraReward item = new PTreaExtraReward();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTreaExtraReward> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTreaExtraReward item in p)
            {
                item.write(msdata);
            }
        }
    }
}
