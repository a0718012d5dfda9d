#pragma warning disable 219
using System;
using Proto;
using System.IO;



namespace PCustomDataType
{
	/// <summary>
	/// Unlike its siblings this class does not derive from BaseProto, yet it has the same read,
	/// write and loop methods.
	/// </summary>
	[System.Serializable]
	public class PTeamListInfo
	{
	        public System.UInt32 teamId;
	        public System.UInt32 mapId;
	        public string name;
	        public System.UInt32 fightPoint;
	        /// <summary>
	        /// memberNum and memberSum are single bytes, so team sizes run 0 to 255 and are stored
	        /// as sent without checking one against the other.
	        /// </summary>
	        public System.Byte memberNum;
	        public System.Byte memberSum;


		/// <summary>
		/// name starts as an empty string, so a new entry has a non-null name even if read is never
		/// called.
		/// </summary>
		public PTeamListInfo ()
		{
name = string.Empty;

		}


		/// <summary>
		/// Field order must match write: teamId, mapId, name, fightPoint, memberNum, memberSum.
		/// </summary>
		public void read(MemoryStream msdata)
		{
teamId = proto_util.readUInt(msdata);
mapId = proto_util.readUInt(msdata);
name = proto_util.readString(msdata);
fightPoint = proto_util.readUInt(msdata);
memberNum = proto_util.readUByte(msdata);
memberSum = proto_util.readUByte(msdata);

		}


		public void write(MemoryStream msdata)
		{
proto_util.writeUInt(msdata, teamId);
proto_util.writeUInt(msdata, mapId);
proto_util.writeString(msdata, name);
proto_util.writeUInt(msdata, fightPoint);
proto_util.writeUByte(msdata, memberNum);
proto_util.writeUByte(msdata, memberSum);

		}

        public static void readLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamListInfo> p)
        {
            int count = (int)proto_util.readShort(msdata);
            for (int i = 0; i < count; ++ i ){
                PCustomDataType.PTeamListInfo v = new PCustomDataType.PTeamListInfo();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamListInfo> p)
        {
            proto_util.writeShort(msdata, (System.Int16)p.Count);
            foreach( PCustomDataType.PTeamListInfo v in p){
             v.write(msdata);
            }
        }
        public PTeamListInfo ShallowCopy(){
            return (PTeamListInfo)this.MemberwiseClone();
        }
        /// <summary>
        /// Position must go back to 0 after write, or read would start past the bytes just written.
        /// </summary>
        public PTeamListInfo DeepCopy(){
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PTeamListInfo copy = new PTeamListInfo();
            copy.read(ms);
            return copy;
        }
	}
}
