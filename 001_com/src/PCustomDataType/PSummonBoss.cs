/*
 * Holds one summon-boss record of twelve fixed-width fields and converts it to and from a
 * MemoryStream through Proto.proto_util. read and write walk the fields in the same order. That
 * shared order is what lets DeepCopy round-trip an instance. It is also what lets readLoop and
 * writeLoop frame a list as a short count followed by that many records. The class keeps no state
 * beyond its public fields.
 */
using System;
using System.IO;
using System.Collections.Generic;
using XLua;

namespace PCustomDataType
{
	[System.Serializable]
	[Hotfix]
	public class PSummonBoss
	{
		public uint seqId;
		public byte bossState;
		public byte todayFirst;
		public uint auctionPrice;
		public uint myAuctionPrice;
		public byte restEnterTimes;
		public byte summonType;
		public byte restSummonTimes;
		public byte bHour;
		public byte bMin;
		public byte eHour;
		public byte eMin;

		public PSummonBoss ()
		{
		}
		
		/// <summary>
		/// Reads the fields in declaration order, starting at the stream's current position and
		/// leaving it just past eMin. This order must match write exactly, or every later field and
		/// any record that follows is misread.
		/// </summary>
		public void read(System.IO.MemoryStream msdata){
			seqId = Proto.proto_util.readUInt (msdata);
			bossState = Proto.proto_util.readUByte (msdata);
			todayFirst = Proto.proto_util.readUByte (msdata);
			auctionPrice = Proto.proto_util.readUInt (msdata);
			myAuctionPrice = Proto.proto_util.readUInt (msdata);
			restEnterTimes = Proto.proto_util.readUByte (msdata);
			summonType = Proto.proto_util.readUByte (msdata);
			restSummonTimes = Proto.proto_util.readUByte (msdata);
			bHour = Proto.proto_util.readUByte (msdata);
			bMin = Proto.proto_util.readUByte (msdata);
			eHour = Proto.proto_util.readUByte (msdata);
			eMin = Proto.proto_util.readUByte (msdata);
		}
		public void write(System.IO.MemoryStream msdata ){
			Proto.proto_util.writeUInt (msdata,seqId);
			Proto.proto_util.writeUByte (msdata,bossState);
			Proto.proto_util.writeUByte (msdata,todayFirst);
			Proto.proto_util.writeUInt (msdata,auctionPrice);
			Proto.proto_util.writeUInt (msdata,myAuctionPrice);
			Proto.proto_util.writeUByte (msdata,restEnterTimes);
			Proto.proto_util.writeUByte (msdata,summonType);
			Proto.proto_util.writeUByte (msdata,restSummonTimes);
			Proto.proto_util.writeUByte (msdata,bHour);
			Proto.proto_util.writeUByte (msdata,bMin);
			Proto.proto_util.writeUByte (msdata,eHour);
			Proto.proto_util.writeUByte (msdata,eMin);
		}
		
		//=============================List operate=============================
		public static void readLoop(System.IO.MemoryStream msdata, List<PSummonBoss> p ){
			// The count is read as a signed short, so a zero or negative value runs the loop zero
			// times. Decoded items are appended to p without clearing what it already holds.
			int count = Proto.proto_util.readShort (msdata);
			for (int i=0; i<count; i++){
				PSummonBoss item = new PSummonBoss();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(System.IO.MemoryStream msdata, List<PSummonBoss> p){
			Proto.proto_util.writeShort(msdata,(short)p.Count );
			foreach(var item in p){
				item.write(msdata);
			}
		}
		
		public PSummonBoss ShallowCopy()
		{
			return (PSummonBoss)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Copies by writing to a scratch stream, rewinding to 0 so read starts at the first field,
		/// and reading into a fresh instance.
		/// </summary>
		public PSummonBoss DeepCopy()
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PSummonBoss newObj = new PSummonBoss();
			newObj.read(ms);
			return newObj;
		}
	}
		
}
