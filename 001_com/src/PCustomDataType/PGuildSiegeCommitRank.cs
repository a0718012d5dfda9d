/*
 * Stores one guild siege commit ranking entry made of a 16-bit position, a guild name and a 32-bit
 * number, and serializes it with proto_util. Both read and write use the field order pos,
 * guildName, num, and that order must stay the same in both. The loop helpers use a short count
 * prefix, and DeepCopy round-trips through a scratch MemoryStream.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class PGuildSiegeCommitRank : BaseProto
    {
        public ushort pos;
        public string guildName;
        public uint num;

        public PGuildSiegeCommitRank()
        {
            // guildName starts empty, so it is not null before a read.
            this.guildName = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            this.pos = proto_util.readUShort(msdata);
            this.guildName = proto_util.readString(msdata);
            this.num = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildSiegeCommitRank> p)
        {
            // This local num is the list count. It is unrelated to the field of the same name,
            // which a static method cannot reach without an instance.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildSiegeCommitRank item = new PGuildSiegeCommitRank();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PGuildSiegeCommitRank ShallowCopy()
        {
            return (PGuildSiegeCommitRank) base.MemberwiseClone();
        }

        public PGuildSiegeCommitRank DeepCopy()
        {
            MemoryStream destination = new MemoryStream();
            this.write(destination);
            // Rewinding lets read consume the record that write just produced.
            destination.Position = 0L;
            PGuildSiegeCommitRank rank = new PGuildSiegeCommitRank();
            rank.read(destination);
            return rank;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, this.pos);
            proto_util.writeString(msdata, this.guildName);
            proto_util.writeUInt(msdata, this.num);
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildSiegeCommitRank> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PGuildSiegeCommitRank>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }
    }
}
