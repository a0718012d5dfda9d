/*
 * Holds four uint values (id, count, sum and free), which share names with fields of
 * PLuckyRoulette, and reads or writes them through proto_util in that order. With no constructor,
 * every field stays zero until read fills it. readLoop and writeLoop handle a list as a short
 * count plus records, and DeepCopy round-trips through a MemoryStream.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [Serializable]
    public class PLuckyRouletteUpdate : BaseProto
    {
        // Methods
        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUInt(msdata);
            this.count = proto_util.readUInt(msdata);
            this.sum = proto_util.readUInt(msdata);
            this.free = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PLuckyRouletteUpdate> p)
        {
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PLuckyRouletteUpdate item = new PLuckyRouletteUpdate();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PLuckyRouletteUpdate ShallowCopy()
        {
            // With only value-type fields, this memberwise copy is already fully independent of
            // the original.
            return (PLuckyRouletteUpdate) base.MemberwiseClone();
        }

        public PLuckyRouletteUpdate DeepCopy()
        {
            MemoryStream serializationStream = new MemoryStream();
            this.write(serializationStream);
            serializationStream.Position = 0L;
            PLuckyRouletteUpdate update = new PLuckyRouletteUpdate();
            update.read(serializationStream);
            return update;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, this.id);
            proto_util.writeUInt(msdata, this.count);
            proto_util.writeUInt(msdata, this.sum);
            proto_util.writeUInt(msdata, this.free);
        }

        public static void writeLoop(MemoryStream msdata, List<PLuckyRouletteUpdate> p)
        {
            // The count goes out before any record because readLoop reads it first to know how
            // many records follow; an empty list writes just a count of 0.
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PLuckyRouletteUpdate>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }

        // Fields
        public uint id;
        public uint count;
        public uint sum;
        public uint free;
    }
}
