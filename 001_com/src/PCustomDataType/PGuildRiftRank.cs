/*
 * Holds one rift ranking row (a 16-bit rank, a name and a 32-bit score) and reads or writes it
 * through proto_util in that order. The static loops frame a list as a short count followed by the
 * rows, and DeepCopy builds a separate row by writing it out and reading it back.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class PGuildRiftRank : BaseProto
    {
        public ushort rank;
        public string name;
        public uint score;

        public PGuildRiftRank()
        {
            this.name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            // rank is read as an unsigned 16-bit value, so it spans 0 to 65535; write must emit
            // the same width.
            this.rank = proto_util.readUShort(msdata);
            this.name = proto_util.readString(msdata);
            this.score = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildRiftRank> p)
        {
            // Nothing is cleared first; the rows are appended to p.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildRiftRank item = new PGuildRiftRank();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PGuildRiftRank ShallowCopy()
        {
            return (PGuildRiftRank) base.MemberwiseClone();
        }

        public PGuildRiftRank DeepCopy()
        {
            MemoryStream destination = new MemoryStream();
            this.write(destination);
            // Without this rewind, read would start after the bytes just written.
            destination.Position = 0L;
            PGuildRiftRank rank = new PGuildRiftRank();
            rank.read(destination);
            return rank;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, this.rank);
            proto_util.writeString(msdata, this.name);
            proto_util.writeUInt(msdata, this.score);
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildRiftRank> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PGuildRiftRank>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }
    }
}
