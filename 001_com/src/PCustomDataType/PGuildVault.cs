/*
 * Describes a vault entry with a flag byte, a name and a nested list of PGuildVaultBoss records,
 * serialized through Proto.proto_util. write emits the flag, the name, then the boss list via
 * PGuildVaultBoss.writeLoop. read takes them back in that order and hands the nested list to
 * PGuildVaultBoss.readLoop.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    #region Model

    [Serializable]
    public class PGuildVault : Proto.BaseProto
    {
		public byte isBoss;
		public string name;
		public List<PGuildVaultBoss> list;

        public PGuildVault()
        {
			name = string.Empty;
			list = new List<PGuildVaultBoss>();
        }

        public void read(MemoryStream msdata)
        {
             isBoss = Proto.proto_util.readUByte(msdata);
             name = Proto.proto_util.readString(msdata);
             // readLoop appends to the existing list rather than replacing it, so calling read
             // twice on one instance leaves both sets of bosses in the list. DeepCopy avoids this
             // by reading into a new object.
             PGuildVaultBoss.readLoop(msdata, list);
        }

        public void write(MemoryStream msdata)
        {
             Proto.proto_util.writeUByte(msdata, isBoss);
             Proto.proto_util.writeString(msdata, name);
             PGuildVaultBoss.writeLoop(msdata, list);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildVault> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PGuildVault o = new PGuildVault();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildVault> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildVault o in p)
            {
                o.write(msdata);
            }
        }

        public PGuildVault ShallowCopy()
        {
            // MemberwiseClone copies the list reference, so the copy and the original share one
            // boss list.
            return (PGuildVault)this.MemberwiseClone();
        }

        public PGuildVault DeepCopy()
        {
            MemoryStream orgin = new MemoryStream();
            write(orgin);
            orgin.Position = 0;

            PGuildVault dest = new PGuildVault();
            dest.read(orgin);
            return dest;
        }
   }

    #endregion
}
