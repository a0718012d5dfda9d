/*
 * Carries one entry of a 64-bit id, a name, two bytes and a 16-bit level, written and read in that
 * order. Lists of entries use a signed 16-bit count followed by each entry. DeepCopy round-trips
 * an entry through a MemoryStream to make a separate instance.
 */
#pragma warning disable 219
using System;
using Proto;
using System.IO;



namespace PCustomDataType
{
	[System.Serializable]
	public class PTeamApply : BaseProto
	{
	        public System.UInt64 id;
	        public string name;
	        public System.Byte sex;
	        public System.Byte job;
	        public System.UInt16 lvl;


		public PTeamApply ()
		{
// The constructor sets only name, so a new entry writes an empty string in place of null while the
// numeric fields stay zero.
name = string.Empty;

		}


		public void read(MemoryStream msdata)
		{
id = proto_util.readULong(msdata);
name = proto_util.readString(msdata);
sex = proto_util.readUByte(msdata);
job = proto_util.readUByte(msdata);
lvl = proto_util.readUShort(msdata);

		}


		public void write(MemoryStream msdata)
		{
proto_util.writeULong(msdata, id);
proto_util.writeString(msdata, name);
proto_util.writeUByte(msdata, sex);
proto_util.writeUByte(msdata, job);
proto_util.writeUShort(msdata, lvl);

		}

        public static void readLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamApply> p)
        {
            // The signed count is widened to int, so any value of zero or less skips the loop, and
            // results are appended to p.
            int count = (int)proto_util.readShort(msdata);
            for (int i = 0; i < count; ++ i ){
                PCustomDataType.PTeamApply v = new PCustomDataType.PTeamApply();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamApply> p)
        {
            proto_util.writeShort(msdata, (System.Int16)p.Count);
            foreach( PCustomDataType.PTeamApply v in p){
             v.write(msdata);
            }
        }
        public PTeamApply ShallowCopy(){
            return (PTeamApply)this.MemberwiseClone();
        }
        public PTeamApply DeepCopy(){
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PTeamApply copy = new PTeamApply();
            copy.read(ms);
            return copy;
        }
	}
}
