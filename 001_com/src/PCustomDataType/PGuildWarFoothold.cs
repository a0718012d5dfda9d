/*
 * Represents a foothold record (id, type, score, state, an occupied flag and a role count),
 * converted to and from a MemoryStream through Proto.proto_util. It does not derive from
 * Proto.BaseProto, but it follows the same pattern as its neighbours. read mirrors write's field
 * order, the loop methods frame lists with a short count prefix, and DeepCopy round-trips through
 * a stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    #region Model

    [Serializable]
    public class PGuildWarFoothold
    {
		public ushort id;
		public byte type;
		public ushort score;
		public byte state;
		public bool isOccupy;
		public byte roleNum;

        public PGuildWarFoothold()
        {
        }

        public void read(MemoryStream msdata)
        {
             id = Proto.proto_util.readUShort(msdata);
             type = Proto.proto_util.readUByte(msdata);
             score = Proto.proto_util.readUShort(msdata);
             state = Proto.proto_util.readUByte(msdata);
             // isOccupy is the only bool field and uses readBool/writeBool. It sits between state
             // and roleNum in both directions, and that position must stay the same in read and
             // write.
             isOccupy = Proto.proto_util.readBool(msdata);
             roleNum = Proto.proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
             Proto.proto_util.writeUShort(msdata,id);
             Proto.proto_util.writeUByte(msdata,type);
             Proto.proto_util.writeUShort(msdata,score);
             Proto.proto_util.writeUByte(msdata,state);
             Proto.proto_util.writeBool(msdata,isOccupy);
             Proto.proto_util.writeUByte(msdata,roleNum);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildWarFoothold> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PGuildWarFoothold o = new PGuildWarFoothold();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildWarFoothold> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarFoothold o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// Every field is a value type, so this memberwise clone shares nothing with the original.
        /// </summary>
        public PGuildWarFoothold ShallowCopy()
        {
            return (PGuildWarFoothold)this.MemberwiseClone();
        }

        public PGuildWarFoothold DeepCopy()
        {
            MemoryStream orgin = new MemoryStream();
            write(orgin);
            orgin.Position = 0;

            PGuildWarFoothold dest = new PGuildWarFoothold();
            dest.read(orgin);
            return dest;
        }
   }

    #endregion
}
