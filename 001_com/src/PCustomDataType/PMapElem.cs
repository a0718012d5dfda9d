/*
 * Carries a map element as two uints and an x/y ushort pair, converting it to and from a
 * MemoryStream via proto_util. read and write walk the fields in one shared order, readLoop and
 * writeLoop frame a list with a short count, and DeepCopy round-trips the object through a new
 * stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;



namespace PCustomDataType {
	[System.Serializable]

	public class PMapElem : BaseProto{

		public uint id;//元素ID

		public uint elemId;//元素类型ID

		public ushort x;//坐标X

		public ushort y;//坐标Y

		public PMapElem() {}

		public  void read(MemoryStream msdata) {
			//元素ID
			this.id= proto_util.readUInt(msdata);
			//元素类型ID
			this.elemId= proto_util.readUInt(msdata);
			//坐标X
			this.x= proto_util.readUShort(msdata);
			//坐标Y
			this.y= proto_util.readUShort(msdata);
		}

		public void write(MemoryStream msdata) {
			//元素ID
			proto_util.writeUInt(msdata, this.id);
			//元素类型ID
			proto_util.writeUInt(msdata, this.elemId);
			//坐标X
			proto_util.writeUShort(msdata, this.x);
			//坐标Y
			proto_util.writeUShort(msdata, this.y);
		}
		/// <summary>
		/// Appends to p without clearing it; a count of 2 reads two records back to back, and a
		/// count of 0 or less adds none.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PMapElem> p) {
			int PMapElemLoopLen = proto_util.readShort(msdata);
			for(int i=0;i<PMapElemLoopLen;i++){
				PMapElem PMapElemItem=new PMapElem();
				PMapElemItem.read(msdata);
				p.Add(PMapElemItem);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PMapElem> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var PMapElemItem in p){
				PMapElemItem.write(msdata);
			}
		}

		public PMapElem ShallowCopy()
		{
			return (PMapElem)this.MemberwiseClone();
		}

		public PMapElem DeepCopy()
		{   
			MemoryStream stream = new MemoryStream();   
			this.write(stream);   
			// Rewinds to the start so read sees the bytes write just produced instead of starting
			// at the end.
			stream.Position = 0;   
			PMapElem model = new PMapElem();	
			model.read(stream);            
			return model; 
		}
	}
}
