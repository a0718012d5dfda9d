/*
 * Holds one rank entry (rank, roleId, level, job, name, damage) and serializes it field by field
 * through Proto.proto_util. The list helpers put a short count before the records, and DeepCopy
 * round-trips through write and read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using XLua;

namespace PCustomDataType
{
	[System.Serializable]
	[Hotfix]
	public class PSummonBossRank
	{
		public ushort rank;
		public ulong roleId;
		public ushort level;
		public byte job;
		public string name;
		public uint damage;

		/// <summary>
		/// name starts as an empty string, so a new instance has a non-null string to write even
		/// before read has run.
		/// </summary>
		public PSummonBossRank ()
		{
			this.name = string.Empty;
		}
		
		public void read(System.IO.MemoryStream msdata){
			rank = Proto.proto_util.readUShort (msdata);
			roleId = Proto.proto_util.readULong (msdata);
			level = Proto.proto_util.readUShort (msdata);
			job = Proto.proto_util.readUByte (msdata);
			name = Proto.proto_util.readString (msdata);
			damage = Proto.proto_util.readUInt (msdata);
		}
		public void write(System.IO.MemoryStream msdata ){
			Proto.proto_util.writeUShort (msdata,rank);
			Proto.proto_util.writeULong (msdata,roleId);
			Proto.proto_util.writeUShort (msdata,level);
			Proto.proto_util.writeUByte (msdata,job);
			Proto.proto_util.writeString (msdata,name);
			Proto.proto_util.writeUInt (msdata,damage);
		}
		
		//=============================List operate=============================
		public static void readLoop(System.IO.MemoryStream msdata, List<PSummonBossRank> p ){
			// Appends to p rather than replacing its contents, so pass an empty list to get only
			// the records from the stream.
			int count = Proto.proto_util.readShort (msdata);
			for (int i=0; i<count; i++){
				PSummonBossRank item = new PSummonBossRank();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(System.IO.MemoryStream msdata, List<PSummonBossRank> p){
			Proto.proto_util.writeShort(msdata,(short)p.Count );
			foreach(var item in p){
				item.write(msdata);
			}
		}
		
		/// <summary>
		/// MemberwiseClone copies every field. The name reference is shared, but strings are
		/// immutable, so assigning a new name on one copy does not change the other.
		/// </summary>
		public PSummonBossRank ShallowCopy()
		{
			return (PSummonBossRank)this.MemberwiseClone();
		}
		
		public PSummonBossRank DeepCopy()
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PSummonBossRank newObj = new PSummonBossRank();
			newObj.read(ms);
			return newObj;
		}
	}
		
}
