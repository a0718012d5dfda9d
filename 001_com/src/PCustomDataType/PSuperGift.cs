/*
 * Holds one super-gift entry with id, type, startTime, endTime, three strings and a nested list of
 * PSuperGiftData, serialized through Proto.proto_util in declaration order. The nested list is
 * encoded by PSuperGiftData.writeLoop and decoded by PSuperGiftData.readLoop. As a result, a
 * PSuperGift stream carries each element's own PGoodsSimple list inside it. The class derives from
 * Proto.BaseProto.
 */
using System;
using System.IO;
using System.Collections.Generic;
using XLua;

namespace PCustomDataType
{
	[System.Serializable]
	[Hotfix]
	public class PSuperGift:Proto.BaseProto
	{
		public uint id;
		public byte type;
		public uint startTime;
		public uint endTime;
		public string tag;
		public string desc;
		public string subdesc;
		public List<PSuperGiftData> data;

		/// <summary>
		/// Strings start empty, and data starts as an empty list because read hands data to
		/// PSuperGiftData.readLoop, which adds to the list it is given.
		/// </summary>
		public PSuperGift ()
		{
			this.tag = string.Empty;
			this.desc = string.Empty;
			this.subdesc = string.Empty;
			this.data = new List<PSuperGiftData>();
		}
		
		public void read(System.IO.MemoryStream msdata){
			id = Proto.proto_util.readUInt (msdata);
			type = Proto.proto_util.readUByte (msdata);
			startTime = Proto.proto_util.readUInt (msdata);
			endTime = Proto.proto_util.readUInt (msdata);
			tag = Proto.proto_util.readString (msdata);
			desc = Proto.proto_util.readString (msdata);
			subdesc = Proto.proto_util.readString (msdata);
			PSuperGiftData.readLoop(msdata, this.data);
		}
		public void write(System.IO.MemoryStream msdata ){
			Proto.proto_util.writeUInt (msdata,id);
			Proto.proto_util.writeUByte (msdata,type);
			Proto.proto_util.writeUInt (msdata,startTime);
			Proto.proto_util.writeUInt (msdata,endTime);
			Proto.proto_util.writeString (msdata,tag);
			Proto.proto_util.writeString (msdata,desc);
			Proto.proto_util.writeString (msdata,subdesc);
			PSuperGiftData.writeLoop(msdata,this.data );
		}
		
		//=============================List operate=============================
		public static void readLoop(System.IO.MemoryStream msdata, List<PSuperGift> p ){
			int count = Proto.proto_util.readShort (msdata);
			for (int i=0; i<count; i++){
				PSuperGift item = new PSuperGift();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(System.IO.MemoryStream msdata, List<PSuperGift> p){
			Proto.proto_util.writeShort(msdata,(short)p.Count );
			foreach(var item in p){
				item.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares the data list, and the PSuperGiftData objects in it, with the original.
		/// Use DeepCopy when either side will be changed.
		/// </summary>
		public PSuperGift ShallowCopy()
		{
			return (PSuperGift)this.MemberwiseClone();
		}
		
		public PSuperGift DeepCopy()
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PSuperGift newObj = new PSuperGift();
			newObj.read(ms);
			return newObj;
		}
	}
		
}
