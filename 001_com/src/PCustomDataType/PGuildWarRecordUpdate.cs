/*
 * Carries a type byte paired with an unsigned 32-bit value, written to and read from a
 * MemoryStream through Proto.proto_util. readLoop and writeLoop move whole lists as a short count
 * followed by the pairs. For example, a list of two updates is written as 2, then the type and val
 * of each.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    #region Model

    [Serializable]
    public class PGuildWarRecordUpdate : Proto.BaseProto
    {
		public byte type;
		public uint val;

        public PGuildWarRecordUpdate()
        {
        }

        public void read(MemoryStream msdata)
        {
             type = Proto.proto_util.readUByte(msdata);
             // val follows type directly; write emits them in the same order, and read relies on
             // that.
             val = Proto.proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
             Proto.proto_util.writeUByte(msdata,type);
             Proto.proto_util.writeUInt(msdata,val);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildWarRecordUpdate> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PGuildWarRecordUpdate o = new PGuildWarRecordUpdate();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildWarRecordUpdate> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarRecordUpdate o in p)
            {
                o.write(msdata);
            }
        }

        public PGuildWarRecordUpdate ShallowCopy()
        {
            return (PGuildWarRecordUpdate)this.MemberwiseClone();
        }

        public PGuildWarRecordUpdate DeepCopy()
        {
            // A new stream is created each time, so DeepCopy never touches the position of the
            // caller's stream.
            MemoryStream orgin = new MemoryStream();
            write(orgin);
            orgin.Position = 0;

            PGuildWarRecordUpdate dest = new PGuildWarRecordUpdate();
            dest.read(orgin);
            return dest;
        }
   }

    #endregion
}
