#pragma warning disable 219
using System;
using Proto;
using System.IO;



namespace PCustomDataType
{
	/// <summary>
	/// Team member. pos comes first on the wire, ahead of id, unlike in PTeamApply where id leads.
	/// </summary>
	[System.Serializable]
	public class PTeamMember : BaseProto
	{
	        /// <summary>
	        /// pos is one unsigned byte, so its values run 0 to 255.
	        /// </summary>
	        public System.Byte pos;
	        public System.UInt64 id;
	        public string name;
	        public System.UInt32 mapId;
	        public System.Byte sex;
	        public System.Byte job;
	        public System.UInt16 lvl;
	        public System.Byte sn;


		public PTeamMember ()
		{
name = string.Empty;

		}


		/// <summary>
		/// Reads eight fields in the order pos, id, name, mapId, sex, job, lvl, sn. Changing the
		/// order here alone corrupts every field that follows.
		/// </summary>
		public void read(MemoryStream msdata)
		{
pos = proto_util.readUByte(msdata);
id = proto_util.readULong(msdata);
name = proto_util.readString(msdata);
mapId = proto_util.readUInt(msdata);
sex = proto_util.readUByte(msdata);
job = proto_util.readUByte(msdata);
lvl = proto_util.readUShort(msdata);
sn = proto_util.readUByte(msdata);

		}


		public void write(MemoryStream msdata)
		{
proto_util.writeUByte(msdata, pos);
proto_util.writeULong(msdata, id);
proto_util.writeString(msdata, name);
proto_util.writeUInt(msdata, mapId);
proto_util.writeUByte(msdata, sex);
proto_util.writeUByte(msdata, job);
proto_util.writeUShort(msdata, lvl);
proto_util.writeUByte(msdata, sn);

		}

        public static void readLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamMember> p)
        {
            // A count of zero or less leaves p as it was. Records are appended after existing
            // members, so a refresh needs an empty list.
            int count = (int)proto_util.readShort(msdata);
            for (int i = 0; i < count; ++ i ){
                PCustomDataType.PTeamMember v = new PCustomDataType.PTeamMember();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamMember> p)
        {
            proto_util.writeShort(msdata, (System.Int16)p.Count);
            foreach( PCustomDataType.PTeamMember v in p){
             v.write(msdata);
            }
        }
        /// <summary>
        /// The clone shares the name string, which cannot change in place, so later edits to either
        /// object stay separate.
        /// </summary>
        public PTeamMember ShallowCopy(){
            return (PTeamMember)this.MemberwiseClone();
        }
        public PTeamMember DeepCopy(){
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PTeamMember copy = new PTeamMember();
            copy.read(ms);
            return copy;
        }
	}
}
