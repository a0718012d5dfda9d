/*
 * Carries one boss record (number, level, current hp and full hp) and moves it to and from a
 * MemoryStream through Proto.proto_util. It handles both single records and the count-prefixed
 * list that PGuildVault embeds. DeepCopy serializes into a fresh stream and reads it back into a
 * new instance.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    #region Model

    [Serializable]
    public class PGuildVaultBoss : Proto.BaseProto
    {
		public byte no;
		public ushort lvl;
		public ulong hp;
		public ulong hpFull;

        public PGuildVaultBoss()
        {
        }

        public void read(MemoryStream msdata)
        {
             no = Proto.proto_util.readUByte(msdata);
             lvl = Proto.proto_util.readUShort(msdata);
             // hp and hpFull both use the unsigned 64-bit readers. Swapping their order in either
             // read or write would swap the two values on the other side.
             hp = Proto.proto_util.readULong(msdata);
             hpFull = Proto.proto_util.readULong(msdata);
        }

        public void write(MemoryStream msdata)
        {
             Proto.proto_util.writeUByte(msdata,no);
             Proto.proto_util.writeUShort(msdata,lvl);
             Proto.proto_util.writeULong(msdata,hp);
             Proto.proto_util.writeULong(msdata,hpFull);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildVaultBoss> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PGuildVaultBoss o = new PGuildVaultBoss();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildVaultBoss> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildVaultBoss o in p)
            {
                o.write(msdata);
            }
        }

        public PGuildVaultBoss ShallowCopy()
        {
            return (PGuildVaultBoss)this.MemberwiseClone();
        }

        public PGuildVaultBoss DeepCopy()
        {
            MemoryStream orgin = new MemoryStream();
            write(orgin);
            // The stream must be rewound to 0 here, because write leaves the position at the end,
            // where read would find no data.
            orgin.Position = 0;

            PGuildVaultBoss dest = new PGuildVaultBoss();
            dest.read(orgin);
            return dest;
        }
   }

    #endregion
}
