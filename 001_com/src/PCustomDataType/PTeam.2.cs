#pragma warning disable 219
using System;
using Proto;
using System.IO;



namespace PCustomDataType
{
	/// <summary>
	/// One applicant to a team. The wire order in read and write is id, name, sex, job, lvl, and
	/// the two methods must stay in step or every later field is misread.
	/// </summary>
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
// Starts name as empty rather than null, so a record that was never read can still be written.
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

        /// <summary>
        /// Appends to p without clearing it, so a list that is already filled keeps its old entries
        /// ahead of the new ones.
        /// </summary>
        public static void readLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamApply> p)
        {
            // The count is read as a signed 16-bit value. A negative count skips the loop and adds
            // nothing.
            int count = (int)proto_util.readShort(msdata);
            for (int i = 0; i < count; ++ i ){
                PCustomDataType.PTeamApply v = new PCustomDataType.PTeamApply();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamApply> p)
        {
            // The count is cast to Int16. Above 32767 items the cast wraps to a negative or wrong
            // count while every item is still written, so the reader falls out of step with the
            // stream.
            proto_util.writeShort(msdata, (System.Int16)p.Count);
            foreach( PCustomDataType.PTeamApply v in p){
             v.write(msdata);
            }
        }
        public PTeamApply ShallowCopy(){
            return (PTeamApply)this.MemberwiseClone();
        }
        /// <summary>
        /// Copies by writing to a fresh stream and reading it back, so the result shares no
        /// references with this record. Any field left out of read or write is lost in the copy.
        /// </summary>
        public PTeamApply DeepCopy(){
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // The stream must be rewound before reading, or read would start at the end of the
            // written bytes.
            ms.Position = 0;
            PTeamApply copy = new PTeamApply();
            copy.read(ms);
            return copy;
        }
	}

	/// <summary>
	/// Dungeon entry laid out as id (4 bytes) and then three single bytes, useTimes, totalTimes and
	/// star, for 7 bytes per entry.
	/// </summary>
	[System.Serializable]
	public class PTeamDungeon : BaseProto
	{
	        public System.UInt32 id;
	        public System.Byte useTimes;
	        public System.Byte totalTimes;
	        public System.Byte star;


		public PTeamDungeon ()
		{

		}


		public void read(MemoryStream msdata)
		{
id = proto_util.readUInt(msdata);
useTimes = proto_util.readUByte(msdata);
totalTimes = proto_util.readUByte(msdata);
star = proto_util.readUByte(msdata);

		}


		public void write(MemoryStream msdata)
		{
proto_util.writeUInt(msdata, id);
proto_util.writeUByte(msdata, useTimes);
proto_util.writeUByte(msdata, totalTimes);
proto_util.writeUByte(msdata, star);

		}

        public static void readLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamDungeon> p)
        {
            int count = (int)proto_util.readShort(msdata);
            for (int i = 0; i < count; ++ i ){
                PCustomDataType.PTeamDungeon v = new PCustomDataType.PTeamDungeon();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, System.Collections.Generic.List<PCustomDataType.PTeamDungeon> p)
        {
            proto_util.writeShort(msdata, (System.Int16)p.Count);
            foreach( PCustomDataType.PTeamDungeon v in p){
             v.write(msdata);
            }
        }
        public PTeamDungeon ShallowCopy(){
            return (PTeamDungeon)this.MemberwiseClone();
        }
        public PTeamDungeon DeepCopy(){
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PTeamDungeon copy = new PTeamDungeon();
            copy.read(ms);
            return copy;
        }
	}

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
	        public System.Byte memberNum;
	        public System.Byte memberSum;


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
        public PTeamListInfo DeepCopy(){
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PTeamListInfo copy = new PTeamListInfo();
            copy.read(ms);
            return copy;
        }
	}

	/// <summary>
	/// Team member. pos comes first on the wire, ahead of id, unlike in PTeamApply where id leads.
	/// </summary>
	[System.Serializable]
	public class PTeamMember : BaseProto
	{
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
name = string.Empty;

		}


		public void read(MemoryStream msdata)
		{
id = proto_util.readUInt(msdata);
name = proto_util.readString(msdata);
job = proto_util.readUByte(msdata);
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
