/*
 * Serializes one ranking entry (a role id, a job byte and a name) to and from a MemoryStream in a
 * fixed field order. Lists of these entries are read and written behind a short count. DeepCopy
 * reuses the same round trip, so read and write must keep matching field orders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [global::System.Serializable]
    public class PRankActivityRole: BaseProto
    {
         public ulong topRoleId;
         public byte topJob;
         public string topRoleName;
        public PRankActivityRole()
        {
            // Starts the name empty so that a freshly built entry writes an empty string rather
            // than null.
            this.topRoleName = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            this.topRoleId = proto_util.readULong(msdata);
            this.topJob = proto_util.readUByte(msdata);
            this.topRoleName = proto_util.readString(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, this.topRoleId);
            proto_util.writeUByte(msdata, this.topJob);
            proto_util.writeString(msdata, this.topRoleName);
        }


        public static void readLoop(MemoryStream msdata, List<PRankActivityRole> p)
        {
            // Items are appended to p without clearing it, so any entries already in the list stay
            // ahead of the decoded ones.
            int loopCnt = proto_util.readShort(msdata);
            for(int i = 0; i < loopCnt; ++i)
            {
                PRankActivityRole node = new PRankActivityRole();
                node.read(msdata);
                p.Add(node);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRankActivityRole> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach(PRankActivityRole v in p)
            {
                v.write(msdata);
            }
        }

		public PRankActivityRole ShallowCopy()
		{
			return (PRankActivityRole)this.MemberwiseClone();
		}

		public PRankActivityRole DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
            write(ms);
			ms.Position = 0;
			PRankActivityRole newnd = new PRankActivityRole();
			newnd.read(ms);
			return newnd;
		}

    }
}
