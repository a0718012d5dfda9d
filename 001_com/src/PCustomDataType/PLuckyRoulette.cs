/*
 * Describes one roulette entry and its reward list of PGoodsSimple. The entry has an id, a type,
 * three strings, start and end times, counters, a price, and free and limit values. It serializes
 * to and from a MemoryStream via proto_util. read and write walk the scalar fields in the same
 * fixed order and then pass the reward list to PGoodsSimple.readLoop and writeLoop, so the rewards
 * come at the end of each record. readLoop and writeLoop put several entries behind a short count,
 * and DeepCopy copies by a write-then-read round trip.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [Serializable]
    public class PLuckyRoulette : BaseProto
    {
        // Methods
        public PLuckyRoulette()
        {
            this.name = string.Empty;
            this.desc = string.Empty;
            this.sweetPrompt = string.Empty;
            // Creating the list here gives read and write a non-null list to pass to PGoodsSimple.
            this.reward = new List<PGoodsSimple>();
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUInt(msdata);
            this.type = proto_util.readUByte(msdata);
            this.name = proto_util.readString(msdata);
            this.desc = proto_util.readString(msdata);
            this.sweetPrompt = proto_util.readString(msdata);
            this.startTime = proto_util.readUInt(msdata);
            this.endTime = proto_util.readUInt(msdata);
            this.count = proto_util.readUInt(msdata);
            this.sum = proto_util.readUInt(msdata);
            // price is read as a ushort while its neighbours are uints; write must use the
            // matching width, or the rest of the record is misaligned.
            this.price = proto_util.readUShort(msdata);
            this.free = proto_util.readUInt(msdata);
            this.limit = proto_util.readUInt(msdata);
            PGoodsSimple.readLoop(msdata, this.reward);
        }

        public static void readLoop(MemoryStream msdata, List<PLuckyRoulette> p)
        {
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PLuckyRoulette item = new PLuckyRoulette();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PLuckyRoulette ShallowCopy()
        {
            // Shares the reward list with the original, so changes to rewards on one show on the
            // other; DeepCopy gives a separate list.
            return (PLuckyRoulette) base.MemberwiseClone();
        }

        public PLuckyRoulette DeepCopy()
        {
            MemoryStream serializationStream = new MemoryStream();
            this.write(serializationStream);
            // Rewinding to 0 is needed because writing advances the stream position to the end,
            // and read would otherwise start there.
            serializationStream.Position = 0L;
            PLuckyRoulette roulette = new PLuckyRoulette();
            roulette.read(serializationStream);
            return roulette;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, this.id);
            proto_util.writeUByte(msdata, this.type);
            proto_util.writeString(msdata, this.name);
            proto_util.writeString(msdata, this.desc);
            proto_util.writeString(msdata, this.sweetPrompt);
            proto_util.writeUInt(msdata, this.startTime);
            proto_util.writeUInt(msdata, this.endTime);
            proto_util.writeUInt(msdata, this.count);
            proto_util.writeUInt(msdata, this.sum);
            proto_util.writeUShort(msdata, this.price);
            proto_util.writeUInt(msdata, this.free);
            proto_util.writeUInt(msdata, this.limit);
            PGoodsSimple.writeLoop(msdata, this.reward);
        }

        public static void writeLoop(MemoryStream msdata, List<PLuckyRoulette> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PLuckyRoulette>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }

        // Fields
        public uint id;
        public byte type;
        public string name;
        public string desc;
        public string sweetPrompt;
        public uint startTime;
        public uint endTime;
        public uint count;
        public uint sum;
        public ushort price;
        public uint free;
        public uint limit;
        public List<PGoodsSimple> reward;
    }
}
