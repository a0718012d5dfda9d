#pragma warning disable 219
using System;
using Proto;
using System.IO;



namespace PCustomDataType
{
	/// <summary>
	/// Snapshot id is 4 bytes, while the id in PTeamApply and PTeamMember is 8. The two are not
	/// interchangeable on the wire.
	/// </summary>
	[System.Serializable]
	public class PTeamSnapshot : BaseProto
	{
	        public System.UInt32 id;
	        public string name;
	        public System.Byte job;
	        public System.UInt16 lvl;
	        public System.Byte memberNum;
	        public System.Byte memberSum;


		public PTeamSnapshot ()
		{
// Starting name as an empty string means a new snapshot has a non-null name before any read.
name = string.Empty;

		}


		public void read(MemoryStream msdata)
		{
id = proto_util.readUInt(msdata);
name = proto_util.readString(msdata);
job = proto_util.readUByte(msdata);
// lvl is 16-bit unsigned, so levels above 65535 cannot be carried; memberNum and memberSum that
// follow are one byte each.
lvl = proto_util.readUShort(msdata);
memberNum = proto_util.readUByte(msdata);
memberSum = proto_util.readUByte(msdata);

		}


		public void write(MemoryStream msdata)
		{
proto_util.writeUInt(msdata, id);
proto_util.writeString(msdata, name);
proto_util.writeUByte(msdata, job);
proto_util.writeUShort(msdata, lvl);
proto_util.writeUByte(msdata, memberNum);
proto_util.writeUByte(msdata, memberSum);

		}

        public static void readLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamSnapshot> p)
        {
            int count = (int)proto_util.readShort(msdata);
            for (int i = 0; i < count; ++ i ){
                PCustomDataType.PTeamSnapshot v = new PCustomDataType.PTeamSnapshot();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamSnapshot> p)
        {
            // More than 32767 snapshots would not read back as the same count.
            proto_util.writeShort(msdata, (System.Int16)p.Count);
            foreach( PCustomDataType.PTeamSnapshot v in p){
             v.write(msdata);
            }
        }
        public PTeamSnapshot ShallowCopy(){
            return (PTeamSnapshot)this.MemberwiseClone();
        }
        public PTeamSnapshot DeepCopy(){
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PTeamSnapshot copy = new PTeamSnapshot();
            copy.read(ms);
            return copy;
        }
	}
}
