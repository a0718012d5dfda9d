/*
 * Holds one personal ranking row with a 16-bit rank, a 64-bit id, a name, a guild position byte
 * and a 32-bit damage value, and moves it through a MemoryStream with proto_util. read and write
 * share the field order. The static loops put a short count ahead of the rows, and DeepCopy builds
 * a separate copy by writing the row and reading it back.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class PGuildSlayPersonalRank : BaseProto
    {
        public ushort rank;
        public ulong id;
        public string name;
        public byte guildPos;
        public uint damage;

        public PGuildSlayPersonalRank()
        {
            // A fresh row has an empty name rather than null.
            this.name = string.Empty;
        }

        /// <summary>
        /// Reads rank, id, name, guildPos and damage in that order; damage is an unsigned 32-bit
        /// value, up to 4294967295.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.rank = proto_util.readUShort(msdata);
            this.id = proto_util.readULong(msdata);
            this.name = proto_util.readString(msdata);
            this.guildPos = proto_util.readUByte(msdata);
            this.damage = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildSlayPersonalRank> p)
        {
            // Rows are appended to p, and existing entries stay.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildSlayPersonalRank item = new PGuildSlayPersonalRank();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PGuildSlayPersonalRank ShallowCopy()
        {
            return (PGuildSlayPersonalRank) base.MemberwiseClone();
        }

        public PGuildSlayPersonalRank DeepCopy()
        {
            MemoryStream destination = new MemoryStream();
            this.write(destination);
            // Rewinds so read begins where write started.
            destination.Position = 0L;
            PGuildSlayPersonalRank rank = new PGuildSlayPersonalRank();
            rank.read(destination);
            return rank;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, this.rank);
            proto_util.writeULong(msdata, this.id);
            proto_util.writeString(msdata, this.name);
            proto_util.writeUByte(msdata, this.guildPos);
            proto_util.writeUInt(msdata, this.damage);
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildSlayPersonalRank> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            // Each row is written in list order, which is the order readLoop rebuilds.
            using (List<PGuildSlayPersonalRank>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }
    }
}
