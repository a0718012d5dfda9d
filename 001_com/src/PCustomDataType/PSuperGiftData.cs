/*
 * Holds one PSuperGiftData entry: index, value, vip, count, limit, state and a nested PGoodsSimple
 * list, serialized through Proto.proto_util in that order. PSuperGift.read and write call readLoop
 * and writeLoop here for their data list, so any change to this layout changes every PSuperGift
 * stream as well.
 */
using System;
using System.IO;
using System.Collections.Generic;
using XLua;

namespace PCustomDataType
{
	[System.Serializable]
	[Hotfix]
	public class PSuperGiftData:Proto.BaseProto
	{
		public byte index;
		public uint value;
		public byte vip;
		public byte count;
		public byte limit;
		public byte state;
		public List<PGoodsSimple> reward;

		public PSuperGiftData ()
		{
			this.reward = new List<PGoodsSimple>();
		}
		
		/// <summary>
		/// The PGoodsSimple list is read last, after the six scalars, mirroring the order in write.
		/// </summary>
		public void read(System.IO.MemoryStream msdata){
			index = Proto.proto_util.readUByte (msdata);
			value = Proto.proto_util.readUInt (msdata);
			vip = Proto.proto_util.readUByte (msdata);
			count = Proto.proto_util.readUByte (msdata);
			limit = Proto.proto_util.readUByte (msdata);
			state = Proto.proto_util.readUByte (msdata);
			PGoodsSimple.readLoop(msdata, this.reward);
		}
		public void write(System.IO.MemoryStream msdata ){
			Proto.proto_util.writeUByte (msdata,index);
			Proto.proto_util.writeUInt (msdata,value);
			Proto.proto_util.writeUByte (msdata,vip);
			Proto.proto_util.writeUByte (msdata,count);
			Proto.proto_util.writeUByte (msdata,limit);
			Proto.proto_util.writeUByte (msdata,state);
			PGoodsSimple.writeLoop(msdata,this.reward );
		}
		
		//=============================List operate=============================
		public static void readLoop(System.IO.MemoryStream msdata, List<PSuperGiftData> p ){
			// Each element gets a new instance whose constructor supplies an empty reward list, so
			// the nested PGoodsSimple.readLoop fills a fresh list for every element.
			int count = Proto.proto_util.readShort (msdata);
			for (int i=0; i<count; i++){
				PSuperGiftData item = new PSuperGiftData();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(System.IO.MemoryStream msdata, List<PSuperGiftData> p){
			Proto.proto_util.writeShort(msdata,(short)p.Count );
			foreach(var item in p){
				item.write(msdata);
			}
		}
		
		public PSuperGiftData ShallowCopy()
		{
			return (PSuperGiftData)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Unlike ShallowCopy, which shares the reward list, this copy receives its own list built
		/// by read.
		/// </summary>
		public PSuperGiftData DeepCopy()
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PSuperGiftData newObj = new PSuperGiftData();
			newObj.read(ms);
			return newObj;
		}
	}
		
}
