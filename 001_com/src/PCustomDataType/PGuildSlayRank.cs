/*
 * Holds one ranking entry (position, server id, name, damage, badge) and moves it to and from a
 * MemoryStream through Proto.proto_util. read takes the fields in exactly the order write emits
 * them, so the two methods must change together. readLoop and writeLoop frame a list as a short
 * count followed by the records back to back. DeepCopy round-trips through a temporary stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    #region Model

    [Serializable]
    public class PGuildSlayRank : Proto.BaseProto
    {
		public ushort pos;
		public ushort serverId;
		public string name;
		public uint damage;
		public byte badge;

        public PGuildSlayRank()
        {
			name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
             // The order here must match write field for field; reading out of order shifts every
             // later field in the stream.
             pos = Proto.proto_util.readUShort(msdata);
             serverId = Proto.proto_util.readUShort(msdata);
             name = Proto.proto_util.readString(msdata);
             damage = Proto.proto_util.readUInt(msdata);
             badge = Proto.proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
             Proto.proto_util.writeUShort(msdata,pos);
             Proto.proto_util.writeUShort(msdata,serverId);
             Proto.proto_util.writeString(msdata,name);
             Proto.proto_util.writeUInt(msdata,damage);
             Proto.proto_util.writeUByte(msdata,badge);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildSlayRank> p)
        {
            // A zero or negative count leaves the loop unrun and adds nothing. Entries are
            // appended to p, so items already in the list stay in place.
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PGuildSlayRank o = new PGuildSlayRank();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildSlayRank> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildSlayRank o in p)
            {
                o.write(msdata);
            }
        }

        public PGuildSlayRank ShallowCopy()
        {
            return (PGuildSlayRank)this.MemberwiseClone();
        }

        public PGuildSlayRank DeepCopy()
        {
            MemoryStream orgin = new MemoryStream();
            write(orgin);
            orgin.Position = 0;

            PGuildSlayRank dest = new PGuildSlayRank();
            dest.read(orgin);
            return dest;
        }
   }

    #endregion
}
