/*
 * Carries an entry of two uints, an x/y ushort pair and a byte count, read from and written to a
 * MemoryStream through proto_util in one shared field order. readLoop and writeLoop frame lists
 * with a short count, and DeepCopy builds a separate instance by writing then reading back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;



namespace PCustomDataType {
	[System.Serializable]

	public class PMapNpc : BaseProto{

		public uint id;//NPC序号

		public uint npcId;//NPC配置ID

		public ushort x;//坐标X

		public ushort y;//坐标Y

		public byte enterNum;//进入NPC次数

		public PMapNpc() {}

		public  void read(MemoryStream msdata) {
			//NPC序号
			this.id= proto_util.readUInt(msdata);
			//NPC配置ID
			this.npcId= proto_util.readUInt(msdata);
			//坐标X
			this.x= proto_util.readUShort(msdata);
			//坐标Y
			this.y= proto_util.readUShort(msdata);
			//进入NPC次数
			this.enterNum= proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata) {
			//NPC序号
			proto_util.writeUInt(msdata, this.id);
			//NPC配置ID
			proto_util.writeUInt(msdata, this.npcId);
			//坐标X
			proto_util.writeUShort(msdata, this.x);
			//坐标Y
			proto_util.writeUShort(msdata, this.y);
			//进入NPC次数
			proto_util.writeUByte(msdata, this.enterNum);
		}
		/// <summary>
		/// Adds to whatever p already holds; for a count of 3 it creates and reads three entries in
		/// sequence.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PMapNpc> p) {
			int PMapNpcLoopLen = proto_util.readShort(msdata);
			for(int i=0;i<PMapNpcLoopLen;i++){
				PMapNpc PMapNpcItem=new PMapNpc();
				PMapNpcItem.read(msdata);
				p.Add(PMapNpcItem);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PMapNpc> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var PMapNpcItem in p){
				PMapNpcItem.write(msdata);
			}
		}

		public PMapNpc ShallowCopy()
		{
			return (PMapNpc)this.MemberwiseClone();
		}

		public PMapNpc DeepCopy()
		{   
			MemoryStream stream = new MemoryStream();   
			// write leaves the position at the end, hence the rewind before read.
			this.write(stream);   
			stream.Position = 0;   
			PMapNpc model = new PMapNpc();	
			model.read(stream);            
			return model; 
		}
	}
}
