/*
 * Holds id, index, vip and limit and serializes them through Proto.proto_util as one uint followed
 * by three unsigned bytes. readLoop and writeLoop handle lists as a short count followed by
 * records. DeepCopy clones by writing, rewinding and reading on a scratch MemoryStream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using XLua;

namespace PCustomDataType
{
	[System.Serializable]
	[Hotfix]
	public class PSuperGiftLimit:Proto.BaseProto
	{
		public uint id;
		public byte index;
		public byte vip;
		public byte limit;

		public PSuperGiftLimit ()
		{
		}
		
		/// <summary>
		/// id is read first as a uint and the three bytes follow. write uses the same order, and
		/// DeepCopy depends on that match.
		/// </summary>
		public void read(System.IO.MemoryStream msdata){
			id = Proto.proto_util.readUInt (msdata);
			index = Proto.proto_util.readUByte (msdata);
			vip = Proto.proto_util.readUByte (msdata);
			limit = Proto.proto_util.readUByte (msdata);
		}
		public void write(System.IO.MemoryStream msdata ){
			Proto.proto_util.writeUInt (msdata,id);
			Proto.proto_util.writeUByte (msdata,index);
			Proto.proto_util.writeUByte (msdata,vip);
			Proto.proto_util.writeUByte (msdata,limit);
		}
		
		//=============================List operate=============================
		public static void readLoop(System.IO.MemoryStream msdata, List<PSuperGiftLimit> p ){
			// A zero count leaves p unchanged. Any items decoded are appended after whatever p
			// already holds.
			int count = Proto.proto_util.readShort (msdata);
			for (int i=0; i<count; i++){
				PSuperGiftLimit item = new PSuperGiftLimit();
				item.read(msdata);
				p.Add(item);
			}
		}
		public static void writeLoop(System.IO.MemoryStream msdata, List<PSuperGiftLimit> p){
			Proto.proto_util.writeShort(msdata,(short)p.Count );
			foreach(var item in p){
				item.write(msdata);
			}
		}
		
		public PSuperGiftLimit ShallowCopy()
		{
			return (PSuperGiftLimit)this.MemberwiseClone();
		}
		
		public PSuperGiftLimit DeepCopy()
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PSuperGiftLimit newObj = new PSuperGiftLimit();
			newObj.read(ms);
			return newObj;
		}
	}
		
}
