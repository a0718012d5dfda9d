/*
 * Stores one match result entry: group, position, a 64-bit role id, a name and a job byte,
 * serialized through Proto.proto_util. It does not derive from Proto.BaseProto. read must take the
 * fields in the order write produces them, and lists travel as a short count followed by the
 * records. DeepCopy makes a copy by writing the entry out and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    #region Model

    [Serializable]
    public class PGuildWarMatchResult
    {
		public byte group;
		public byte pos;
		public ulong roleId;
		public string name;
		public byte job;

        public PGuildWarMatchResult()
        {
			// name starts as an empty string so a new instance never holds a null name before read
			// runs.
			name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
             group = Proto.proto_util.readUByte(msdata);
             pos = Proto.proto_util.readUByte(msdata);
             roleId = Proto.proto_util.readULong(msdata);
             name = Proto.proto_util.readString(msdata);
             job = Proto.proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
             Proto.proto_util.writeUByte(msdata,group);
             Proto.proto_util.writeUByte(msdata,pos);
             Proto.proto_util.writeULong(msdata,roleId);
             Proto.proto_util.writeString(msdata,name);
             Proto.proto_util.writeUByte(msdata,job);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildWarMatchResult> p)
        {
            // Items are appended to p without clearing it. A count of zero or less reads nothing
            // further from the stream.
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PGuildWarMatchResult o = new PGuildWarMatchResult();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildWarMatchResult> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarMatchResult o in p)
            {
                o.write(msdata);
            }
        }

        public PGuildWarMatchResult ShallowCopy()
        {
            return (PGuildWarMatchResult)this.MemberwiseClone();
        }

        public PGuildWarMatchResult DeepCopy()
        {
            MemoryStream orgin = new MemoryStream();
            write(orgin);
            orgin.Position = 0;

            PGuildWarMatchResult dest = new PGuildWarMatchResult();
            dest.read(orgin);
            return dest;
        }
   }

    #endregion
}
