#pragma warning disable 219
using System;
using Proto;
using System.IO;



namespace PCustomDataType
{
	/// <summary>
	/// Task progress as id plus two unsigned 16-bit counters, n and sum, so each is limited to 0 to
	/// 65535.
	/// </summary>
	[System.Serializable]
	public class PTeamTaskTrack : BaseProto
	{
	        public System.UInt32 id;
	        public System.UInt16 n;
	        public System.UInt16 sum;


		public PTeamTaskTrack ()
		{

		}


		public void read(MemoryStream msdata)
		{
// id leads the record in both read and write; moving it in only one of them shifts the two 16-bit
// values after it.
id = proto_util.readUInt(msdata);
n = proto_util.readUShort(msdata);
sum = proto_util.readUShort(msdata);

		}


		public void write(MemoryStream msdata)
		{
proto_util.writeUInt(msdata, id);
proto_util.writeUShort(msdata, n);
proto_util.writeUShort(msdata, sum);

		}

        public static void readLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamTaskTrack> p)
        {
            // A count of zero or less reads nothing, and records are appended after whatever p
            // already holds.
            int count = (int)proto_util.readShort(msdata);
            for (int i = 0; i < count; ++ i ){
                PCustomDataType.PTeamTaskTrack v = new PCustomDataType.PTeamTaskTrack();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamTaskTrack> p)
        {
            proto_util.writeShort(msdata, (System.Int16)p.Count);
            foreach( PCustomDataType.PTeamTaskTrack v in p){
             v.write(msdata);
            }
        }
        public PTeamTaskTrack ShallowCopy(){
            return (PTeamTaskTrack)this.MemberwiseClone();
        }
        public PTeamTaskTrack DeepCopy(){
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PTeamTaskTrack copy = new PTeamTaskTrack();
            copy.read(ms);
            return copy;
        }
	}
}
