/*
 * Holds one summon log entry, including two nested PKeyValue lists, and serializes it through
 * Proto.proto_util. Each nested list is handled by PKeyValue.readLoop and writeLoop. The scalars
 * come first, and the reward list comes before firstReward on the wire, so read and write must
 * keep that order. The static list helpers and DeepCopy reuse the same read and write path.
 */
using System;
using System.IO;
using System.Collections.Generic;
using XLua;

namespace PCustomDataType
{
	[System.Serializable]
	[Hotfix]
	public class PSummonLog
	{
		public uint seqId;
		public ulong roleId;
		public string name;
		public byte hour;
		public byte min;
		public List<PKeyValue> reward;
		public List<PKeyValue> firstReward;

		/// <summary>
		/// read passes reward and firstReward to PKeyValue.readLoop instead of assigning new lists,
		/// so both must exist before read is called.
		/// </summary>
		public PSummonLog ()
		{
			this.name = string.Empty;
			this.reward = new List<PKeyValue>();
			this.firstReward = new List<PKeyValue>();
		}
		
		public void read(System.IO.MemoryStream msdata){
			seqId = Proto.proto_util.readUInt (msdata);
			roleId = Proto.proto_util.readULong (msdata);
			name = Proto.proto_util.readString (msdata);
			hour = Proto.proto_util.readUByte (msdata);
			min = Proto.proto_util.readUByte (msdata);
			PKeyValue.readLoop(msdata, this.reward);
			PKeyValue.readLoop(msdata, this.firstReward);
		}
		public void write(System.IO.MemoryStream msdata ){
			Proto.proto_util.writeUInt (msdata,seqId);
			Proto.proto_util.writeULong (msdata,roleId);
			Proto.proto_util.writeString (msdata,name);
			Proto.proto_util.writeUByte (msdata,hour);
			Proto.proto_util.writeUByte (msdata,min);
			PKeyValue.writeLoop(msdata,this.reward );
			PKeyValue.writeLoop(msdata,this.firstReward );
		}
		
		//=============================List operate=============================
		public static void readLoop(System.IO.MemoryStream msdata, List<PSummonLog> p ){
			int count = Proto.proto_util.readShort (msdata);
			for (int i=0; i<count; i++){
				PSummonLog item = new PSummonLog();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(System.IO.MemoryStream msdata, List<PSummonLog> p){
			Proto.proto_util.writeShort(msdata,(short)p.Count );
			foreach(var item in p){
				item.write(msdata);
			}
		}
		
		/// <summary>
		/// The copy shares the same reward and firstReward List objects, so adding to one
		/// instance's list shows up in the other. DeepCopy gives each copy its own lists.
		/// </summary>
		public PSummonLog ShallowCopy()
		{
			return (PSummonLog)this.MemberwiseClone();
		}
		
		public PSummonLog DeepCopy()
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PSummonLog newObj = new PSummonLog();
			newObj.read(ms);
			return newObj;
		}
	}
		
}
