/*
 * Eight serializable records encode and decode themselves field by field on a MemoryStream through
 * proto_util, in a fixed order that writer and reader must share, since no per-field tag or length
 * is written. Each type pairs read/write with static readLoop/writeLoop, which frame a list as a
 * signed 16-bit count followed by that many records. PKwFinalActor and PKwWinner embed a
 * PKwFinalRole inline by calling its own read/write at their point in the sequence. DeepCopy on
 * each type round-trips the object through a fresh stream, while ShallowCopy only duplicates field
 * values.
 */
using Proto;

namespace PCustomDataType {    

	[System.Serializable]
	public class PKwFinalActor : BaseProto {
		
		// methods

		public PKwFinalActor() {
			// read fills the existing role in place instead of creating one, so the constructor
			// has to allocate it before the first read or DeepCopy.
			role = new PKwFinalRole();
		}

		/// <summary>
		/// Order mirrors write exactly: all of the role's fields first, then flower, then hurtAdd;
		/// reading in any other order would shift every later value in the stream.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			role.read(msdata);
			flower = proto_util.readUInt(msdata);
			hurtAdd = proto_util.readUShort(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			role.write(msdata);
			proto_util.writeUInt(msdata, flower);
			proto_util.writeUShort(msdata, hurtAdd);
		}

		/// <summary>
		/// Appends to p without clearing it, so records already in the list stay in front; a count
		/// of zero or below skips the loop and leaves p unchanged.
		/// </summary>
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKwFinalActor> p)
		{
			short count = proto_util.readShort(msdata);
			for (int i = 0; i < count; ++i) {
				PKwFinalActor v = new PKwFinalActor() ;
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKwFinalActor> p) {
			// The count is cast to short, so the list length must stay within 0..32767 for
			// readLoop to read back the same number of records.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var d in p) {
				d.write(msdata);
			}
		}

		/// <summary>
		/// MemberwiseClone copies the role reference, so the clone and the original share one
		/// PKwFinalRole and edits to it show through both.
		/// </summary>
		public PKwFinalActor ShallowCopy() {
			return (PKwFinalActor)this.MemberwiseClone();
		}

		/// <summary>
		/// Serializing then deserializing gives the copy its own PKwFinalRole, because the new
		/// instance's constructor allocates one that read then fills.
		/// </summary>
		public PKwFinalActor DeepCopy() {
			using (var ms = new System.IO.MemoryStream())
			{
				write(ms);
				// write leaves the position at the end of the data; rewinding to 0 lets read start
				// at the first byte instead of at the end of the stream.
				ms.Position = 0;
				PKwFinalActor t = new PKwFinalActor();
				t.read(ms);
				return t;
			}
		}

		// methods
		

		// fields
		public PKwFinalRole role;
		public uint flower = default(uint);
		public ushort hurtAdd = default(ushort);
		// // fields
	}


}
namespace PCustomDataType {    

	[System.Serializable]
	public class PKwFinalRank : BaseProto {
		
		// methods

		public PKwFinalRank() {
			// Starting name as string.Empty means write on a fresh instance passes a non-null
			// string to writeString.
			name = string.Empty;
		}

		/// <summary>
		/// Wire order is rank, roleId, name, score, kill, serverId; write emits the same sequence,
		/// and both must change together.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			rank = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			score = proto_util.readUInt(msdata);
			kill = proto_util.readUInt(msdata);
			serverId = proto_util.readUShort(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeUShort(msdata, rank);
			proto_util.writeULong(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, score);
			proto_util.writeUInt(msdata, kill);
			proto_util.writeUShort(msdata, serverId);
		}

		/// <summary>
		/// Same count-prefixed framing as the other readLoop methods; records are appended after
		/// any already in p.
		/// </summary>
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKwFinalRank> p)
		{
			short count = proto_util.readShort(msdata);
			for (int i = 0; i < count; ++i) {
				PKwFinalRank v = new PKwFinalRank() ;
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKwFinalRank> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var d in p) {
				d.write(msdata);
			}
		}

		/// <summary>
		/// Every field is a value type or an immutable string, so this shallow copy can be changed
		/// without affecting the original.
		/// </summary>
		public PKwFinalRank ShallowCopy() {
			return (PKwFinalRank)this.MemberwiseClone();
		}

		/// <summary>
		/// Rewinding to 0 before read is what lets the new instance consume the bytes just written.
		/// </summary>
		public PKwFinalRank DeepCopy() {
			using (var ms = new System.IO.MemoryStream())
			{
				write(ms);
				ms.Position = 0;
				PKwFinalRank t = new PKwFinalRank();
				t.read(ms);
				return t;
			}
		}

		// methods
		

		// fields
		public ushort rank = default(ushort);
		public ulong roleId = default(ulong);
		public string name;
		public uint score = default(uint);
		public uint kill = default(uint);
		public ushort serverId = default(ushort);
		// // fields
	}


}
namespace PCustomDataType {    

	[System.Serializable]
	public class PKwFinalRole : BaseProto {
		
		// methods

		public PKwFinalRole() {
			// name defaults to empty rather than null so writeString gets a string even before any
			// read.
			name = string.Empty;
		}

		/// <summary>
		/// Twelve fields in a fixed order; because PKwFinalActor and PKwWinner call this method
		/// inline, adding or reordering a field here also changes their wire layouts.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			id = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			sex = proto_util.readUByte(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			fight = proto_util.readULong(msdata);
			weaponId = proto_util.readUInt(msdata);
			fashionId = proto_util.readUInt(msdata);
			wing = proto_util.readUInt(msdata);
			wingAwakeLevel = proto_util.readUByte(msdata);
			weaponStar = proto_util.readUByte(msdata);
			fashionStar = proto_util.readUByte(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeULong(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeULong(msdata, fight);
			proto_util.writeUInt(msdata, weaponId);
			proto_util.writeUInt(msdata, fashionId);
			proto_util.writeUInt(msdata, wing);
			proto_util.writeUByte(msdata, wingAwakeLevel);
			proto_util.writeUByte(msdata, weaponStar);
			proto_util.writeUByte(msdata, fashionStar);
		}

		/// <summary>
		/// Each element gets a new PKwFinalRole before read, so list entries never share an
		/// instance.
		/// </summary>
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKwFinalRole> p)
		{
			short count = proto_util.readShort(msdata);
			for (int i = 0; i < count; ++i) {
				PKwFinalRole v = new PKwFinalRole() ;
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKwFinalRole> p) {
			// As in the other writeLoop methods, the length must fit in a short for the count to
			// round-trip.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var d in p) {
				d.write(msdata);
			}
		}

		/// <summary>
		/// All fields are value types or a string, so the clone is independent of the original.
		/// </summary>
		public PKwFinalRole ShallowCopy() {
			return (PKwFinalRole)this.MemberwiseClone();
		}

		/// <summary>
		/// The copy comes from re-reading the serialized bytes, so it holds exactly the fields that
		/// write emits.
		/// </summary>
		public PKwFinalRole DeepCopy() {
			using (var ms = new System.IO.MemoryStream())
			{
				write(ms);
				ms.Position = 0;
				PKwFinalRole t = new PKwFinalRole();
				t.read(ms);
				return t;
			}
		}

		// methods
		

		// fields
		public ulong id = default(ulong);
		public string name;
		public byte sex = default(byte);
		public byte job = default(byte);
		public ushort lvl = default(ushort);
		public ulong fight = default(ulong);
		public uint weaponId = default(uint);
		public uint fashionId = default(uint);
		public uint wing = default(uint);
		public byte wingAwakeLevel = default(byte);
		public byte weaponStar = default(byte);
		public byte fashionStar = default(byte);
		// // fields
	}


}
namespace PCustomDataType {    

	[System.Serializable]
	public class PKwQualifyRank : BaseProto {
		
		// methods

		public PKwQualifyRank() {
			// Empty default keeps name non-null for writeString on an instance that was never
			// read.
			name = string.Empty;
		}

		/// <summary>
		/// Wire order is rank, roldId, name, vip, phase, score; vip and phase go through the
		/// byte-sized readUByte.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			rank = proto_util.readUShort(msdata);
			roldId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			vip = proto_util.readUByte(msdata);
			phase = proto_util.readUByte(msdata);
			score = proto_util.readUInt(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeUShort(msdata, rank);
			proto_util.writeULong(msdata, roldId);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeUByte(msdata, phase);
			proto_util.writeUInt(msdata, score);
		}

		/// <summary>
		/// Appends count records after any already present in p.
		/// </summary>
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKwQualifyRank> p)
		{
			short count = proto_util.readShort(msdata);
			for (int i = 0; i < count; ++i) {
				PKwQualifyRank v = new PKwQualifyRank() ;
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKwQualifyRank> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var d in p) {
				d.write(msdata);
			}
		}

		public PKwQualifyRank ShallowCopy() {
			return (PKwQualifyRank)this.MemberwiseClone();
		}

		/// <summary>
		/// Builds the copy by writing to a temporary stream, rewinding it and reading into a new
		/// instance.
		/// </summary>
		public PKwQualifyRank DeepCopy() {
			using (var ms = new System.IO.MemoryStream())
			{
				write(ms);
				ms.Position = 0;
				PKwQualifyRank t = new PKwQualifyRank();
				t.read(ms);
				return t;
			}
		}

		// methods
		

		// fields
		public ushort rank = default(ushort);
		public ulong roldId = default(ulong);
		public string name;
		public byte vip = default(byte);
		public byte phase = default(byte);
		public uint score = default(uint);
		// // fields
	}


}
namespace PCustomDataType {    

	[System.Serializable]
	public class PKwUpdate : BaseProto {
		
		// methods

		public PKwUpdate() {
		}

		/// <summary>
		/// type is read before val; write keeps the same order so a round trip restores both.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			type = proto_util.readUByte(msdata);
			val = proto_util.readUInt(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, val);
		}

		/// <summary>
		/// A count of zero or below reads nothing and leaves p as it was.
		/// </summary>
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKwUpdate> p)
		{
			short count = proto_util.readShort(msdata);
			for (int i = 0; i < count; ++i) {
				PKwUpdate v = new PKwUpdate() ;
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKwUpdate> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var d in p) {
				d.write(msdata);
			}
		}

		public PKwUpdate ShallowCopy() {
			return (PKwUpdate)this.MemberwiseClone();
		}

		/// <summary>
		/// Both fields are value types, so this yields the same result as ShallowCopy, by way of a
		/// stream round trip.
		/// </summary>
		public PKwUpdate DeepCopy() {
			using (var ms = new System.IO.MemoryStream())
			{
				write(ms);
				ms.Position = 0;
				PKwUpdate t = new PKwUpdate();
				t.read(ms);
				return t;
			}
		}

		// methods
		

		// fields
		public byte type = default(byte);
		public uint val = default(uint);
		// // fields
	}


}
namespace PCustomDataType {    

	[System.Serializable]
	public class PKwWinner : BaseProto {
		
		// methods

		public PKwWinner() {
			// read calls role.read on this instance rather than allocating one, so it must exist
			// from construction.
			role = new PKwFinalRole();
		}

		/// <summary>
		/// Here rank comes before the role, the reverse of PKwFinalActor, where the role's fields
		/// lead.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			rank = proto_util.readUByte(msdata);
			role.read(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeUByte(msdata, rank);
			role.write(msdata);
		}

		/// <summary>
		/// Each new PKwWinner allocates its own role in the constructor before read fills it.
		/// </summary>
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKwWinner> p)
		{
			short count = proto_util.readShort(msdata);
			for (int i = 0; i < count; ++i) {
				PKwWinner v = new PKwWinner() ;
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKwWinner> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var d in p) {
				d.write(msdata);
			}
		}

		/// <summary>
		/// The clone shares the same role object with the original, so edits to it show through
		/// both.
		/// </summary>
		public PKwWinner ShallowCopy() {
			return (PKwWinner)this.MemberwiseClone();
		}

		/// <summary>
		/// Unlike ShallowCopy, this gives the result its own PKwFinalRole, filled from the
		/// serialized bytes.
		/// </summary>
		public PKwWinner DeepCopy() {
			using (var ms = new System.IO.MemoryStream())
			{
				write(ms);
				ms.Position = 0;
				PKwWinner t = new PKwWinner();
				t.read(ms);
				return t;
			}
		}

		// methods
		

		// fields
		public byte rank = default(byte);
		public PKwFinalRole role;
		// // fields
	}


}
namespace PCustomDataType {    

	[System.Serializable]
	public class PKeyValue : BaseProto {
		
		// methods

		public PKeyValue() {
		}

		/// <summary>
		/// key then val, both read with readUInt; write uses the same order.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			key = proto_util.readUInt(msdata);
			val = proto_util.readUInt(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeUInt(msdata, key);
			proto_util.writeUInt(msdata, val);
		}

		/// <summary>
		/// Records are appended after existing entries; p is not cleared first.
		/// </summary>
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKeyValue> p)
		{
			short count = proto_util.readShort(msdata);
			for (int i = 0; i < count; ++i) {
				PKeyValue v = new PKeyValue() ;
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKeyValue> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var d in p) {
				d.write(msdata);
			}
		}

		public PKeyValue ShallowCopy() {
			return (PKeyValue)this.MemberwiseClone();
		}

		/// <summary>
		/// With only value-type fields, the stream round trip gives the same values as ShallowCopy.
		/// </summary>
		public PKeyValue DeepCopy() {
			using (var ms = new System.IO.MemoryStream())
			{
				write(ms);
				ms.Position = 0;
				PKeyValue t = new PKeyValue();
				t.read(ms);
				return t;
			}
		}

		// methods
		

		// fields
		public uint key = default(uint);
		public uint val = default(uint);
		// // fields
	}

}
namespace PCustomDataType {    

	[System.Serializable]
	public class PKeyValue64 : BaseProto {
		
		// methods

		public PKeyValue64() {
		}

		/// <summary>
		/// key stays a uint and only val widens to ulong, so this layout differs from PKeyValue and
		/// the two cannot read each other's bytes.
		/// </summary>
		public void read(System.IO.MemoryStream msdata) {
			key = proto_util.readUInt(msdata);
			val = proto_util.readULong(msdata);
		}

		public void write(System.IO.MemoryStream msdata) {
			proto_util.writeUInt(msdata, key);
			proto_util.writeULong(msdata, val);
		}

		/// <summary>
		/// Same 16-bit count framing as PKeyValue.readLoop, but each record is read with the wider
		/// val.
		/// </summary>
		public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKeyValue64> p)
		{
			short count = proto_util.readShort(msdata);
			for (int i = 0; i < count; ++i) {
				PKeyValue64 v = new PKeyValue64() ;
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PKeyValue64> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var d in p) {
				d.write(msdata);
			}
		}

		public PKeyValue64 ShallowCopy() {
			return (PKeyValue64)this.MemberwiseClone();
		}

		/// <summary>
		/// Rewinding before read is needed here too; otherwise read would start at the end of the
		/// written bytes.
		/// </summary>
		public PKeyValue64 DeepCopy() {
			using (var ms = new System.IO.MemoryStream())
			{
				write(ms);
				ms.Position = 0;
				PKeyValue64 t = new PKeyValue64();
				t.read(ms);
				return t;
			}
		}

		// methods
		

		// fields
		public uint key = default(uint);
		public ulong val = default(ulong);
		// // fields
	}

}
