/*
 * Holds two bytes and a uint and serialises them to a MemoryStream in a fixed field order that
 * read mirrors exactly. Lists go through readLoop and writeLoop with a leading short count, and
 * DeepCopy builds a separate object by writing and re-reading it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;



namespace PCustomDataType {
	[System.Serializable]

	public class PMapEmbrave : BaseProto{

		public byte id;//符文ID

		public byte num;//层数

		public uint hurtAdd;//伤害值

		public PMapEmbrave() {}

		public  void read(MemoryStream msdata) {
			//符文ID
			this.id= proto_util.readUByte(msdata);
			//层数
			this.num= proto_util.readUByte(msdata);
			//伤害值
			this.hurtAdd= proto_util.readUInt(msdata);
		}

		/// <summary>
		/// Field order here defines the wire layout; changing it without changing read the same way
		/// misaligns every later field.
		/// </summary>
		public void write(MemoryStream msdata) {
			//符文ID
			proto_util.writeUByte(msdata, this.id);
			//层数
			proto_util.writeUByte(msdata, this.num);
			//伤害值
			proto_util.writeUInt(msdata, this.hurtAdd);
		}
		public static void readLoop(MemoryStream msdata, List<PMapEmbrave> p) {
			int PMapEmbraveLoopLen = proto_util.readShort(msdata);
			for(int i=0;i<PMapEmbraveLoopLen;i++){
				PMapEmbrave PMapEmbraveItem=new PMapEmbrave();
				PMapEmbraveItem.read(msdata);
				p.Add(PMapEmbraveItem);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PMapEmbrave> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var PMapEmbraveItem in p){
				PMapEmbraveItem.write(msdata);
			}
		}

		/// <summary>
		/// MemberwiseClone copies the three value fields, so this clone is already independent of
		/// the original.
		/// </summary>
		public PMapEmbrave ShallowCopy()
		{
			return (PMapEmbrave)this.MemberwiseClone();
		}

		public PMapEmbrave DeepCopy()
		{   
			MemoryStream stream = new MemoryStream();   
			this.write(stream);   
			stream.Position = 0;   
			PMapEmbrave model = new PMapEmbrave();	
			model.read(stream);            
			return model; 
		}
	}
}
