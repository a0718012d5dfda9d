/*
 * Holds one guild ranking entry (position, guild id and name), serialized with Proto.proto_util in
 * a fixed field order that read and write share. Lists use a short count prefix followed by each
 * record. DeepCopy serializes into a temporary stream, rewinds it and reads a new instance from
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    #region Model

    [Serializable]
    public class PGuildWarRank : Proto.BaseProto
    {
		public byte pos;
		public uint guildId;
		public string name;

        public PGuildWarRank()
        {
			name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
             // The order is pos, guildId, name. A reader expecting any other order would misread
             // the id and name data.
             pos = Proto.proto_util.readUByte(msdata);
             guildId = Proto.proto_util.readUInt(msdata);
             name = Proto.proto_util.readString(msdata);
        }

        public void write(MemoryStream msdata)
        {
             Proto.proto_util.writeUByte(msdata,pos);
             Proto.proto_util.writeUInt(msdata,guildId);
             Proto.proto_util.writeString(msdata,name);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildWarRank> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PGuildWarRank o = new PGuildWarRank();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildWarRank> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarRank o in p)
            {
                o.write(msdata);
            }
        }

        public PGuildWarRank ShallowCopy()
        {
            // The clone shares the name string reference, which is harmless because strings are
            // immutable.
            return (PGuildWarRank)this.MemberwiseClone();
        }

        public PGuildWarRank DeepCopy()
        {
            MemoryStream orgin = new MemoryStream();
            write(orgin);
            orgin.Position = 0;

            PGuildWarRank dest = new PGuildWarRank();
            dest.read(orgin);
            return dest;
        }
   }

    #endregion
}
