/*
 * Holds one ranking line (position, name and hurt), serialized field by field through
 * Proto.proto_util, with read mirroring write's order. readLoop and writeLoop frame a list as a
 * short element count followed by the records. DeepCopy builds an independent copy by writing to a
 * temporary stream and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    #region Model

    [Serializable]
    public class PGuildVaultRank : Proto.BaseProto
    {
		public byte pos;
		public string name;
		public uint hurt;

        public PGuildVaultRank()
        {
			name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
             pos = Proto.proto_util.readUByte(msdata);
             name = Proto.proto_util.readString(msdata);
             hurt = Proto.proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
             Proto.proto_util.writeUByte(msdata,pos);
             Proto.proto_util.writeString(msdata,name);
             Proto.proto_util.writeUInt(msdata,hurt);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildVaultRank> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PGuildVaultRank o = new PGuildVaultRank();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildVaultRank> p)
        {
            // For a list of three ranks this writes the count 3, then the pos, name and hurt of
            // each entry in list order. Reading it back with readLoop produces three new objects
            // in the same order.
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildVaultRank o in p)
            {
                o.write(msdata);
            }
        }

        public PGuildVaultRank ShallowCopy()
        {
            return (PGuildVaultRank)this.MemberwiseClone();
        }

        public PGuildVaultRank DeepCopy()
        {
            MemoryStream orgin = new MemoryStream();
            write(orgin);
            orgin.Position = 0;

            PGuildVaultRank dest = new PGuildVaultRank();
            dest.read(orgin);
            return dest;
        }
   }

    #endregion
}
