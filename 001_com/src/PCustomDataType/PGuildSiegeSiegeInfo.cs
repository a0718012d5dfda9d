/*
 * Describes one guild in a siege: a camp byte, a guild id, a guild name, a 16-bit outer count and
 * a byte inner count, carried to and from a MemoryStream by proto_util. read and write keep the
 * same field order. The static loops write or read a short count and then the records, and
 * DeepCopy clones by round-tripping through a fresh stream.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    [Serializable]
    public class PGuildSiegeSiegeInfo : BaseProto
    {
        public byte camp;
        public uint guildId;
        public string guildName;
        public ushort outerNum;
        public byte innerNum;

        public PGuildSiegeSiegeInfo()
        {
            // Keeps guildName non-null on a new object.
            this.guildName = string.Empty;
        }

        /// <summary>
        /// outerNum is read as an unsigned 16-bit value (0 to 65535), while innerNum is a single
        /// byte (0 to 255). Changing either width here requires the same change in write.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.camp = proto_util.readUByte(msdata);
            this.guildId = proto_util.readUInt(msdata);
            this.guildName = proto_util.readString(msdata);
            this.outerNum = proto_util.readUShort(msdata);
            this.innerNum = proto_util.readUByte(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildSiegeSiegeInfo> p)
        {
            // Appends to p; a count of zero or below leaves the list as it was.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildSiegeSiegeInfo item = new PGuildSiegeSiegeInfo();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PGuildSiegeSiegeInfo ShallowCopy()
        {
            return (PGuildSiegeSiegeInfo) base.MemberwiseClone();
        }

        public PGuildSiegeSiegeInfo DeepCopy()
        {
            MemoryStream destination = new MemoryStream();
            this.write(destination);
            // Resets the position so read starts at the first written byte.
            destination.Position = 0L;
            PGuildSiegeSiegeInfo info = new PGuildSiegeSiegeInfo();
            info.read(destination);
            return info;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.camp);
            proto_util.writeUInt(msdata, this.guildId);
            proto_util.writeString(msdata, this.guildName);
            proto_util.writeUShort(msdata, this.outerNum);
            proto_util.writeUByte(msdata, this.innerNum);
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildSiegeSiegeInfo> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PGuildSiegeSiegeInfo>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }
    }
}
