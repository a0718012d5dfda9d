/*
 * Represents one player ranking entry (position, 64-bit id, name and score), serialized through
 * Proto.proto_util with read mirroring write field for field. readLoop and writeLoop carry lists
 * as a short count followed by the records in order. ShallowCopy clones memberwise, while DeepCopy
 * writes the entry into a fresh stream, rewinds it and reads a new instance from it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    #region Model

    [Serializable]
    public class PGuildWarRoleRank : Proto.BaseProto
    {
		public byte pos;
		public ulong id;
		public string name;
		public uint score;

        public PGuildWarRoleRank()
        {
			name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
             pos = Proto.proto_util.readUByte(msdata);
             id = Proto.proto_util.readULong(msdata);
             name = Proto.proto_util.readString(msdata);
             score = Proto.proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
             Proto.proto_util.writeUByte(msdata,pos);
             Proto.proto_util.writeULong(msdata,id);
             Proto.proto_util.writeString(msdata,name);
             Proto.proto_util.writeUInt(msdata,score);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildWarRoleRank> p)
        {
            // The count is read as a signed short before any entries. A zero or negative count
            // adds nothing, and new entries are appended after whatever p already holds.
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PGuildWarRoleRank o = new PGuildWarRoleRank();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildWarRoleRank> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarRoleRank o in p)
            {
                o.write(msdata);
            }
        }

        public PGuildWarRoleRank ShallowCopy()
        {
            return (PGuildWarRoleRank)this.MemberwiseClone();
        }

        public PGuildWarRoleRank DeepCopy()
        {
            MemoryStream orgin = new MemoryStream();
            write(orgin);
            orgin.Position = 0;

            PGuildWarRoleRank dest = new PGuildWarRoleRank();
            dest.read(orgin);
            return dest;
        }
   }

    #endregion
}
