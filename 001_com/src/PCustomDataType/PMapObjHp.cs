/*
 * Carries a target's id, type byte, pet id, current and maximum health as ulongs and a bool,
 * serialised to a MemoryStream through proto_util. read and write share one field order, lists of
 * these records are framed by a short count in readLoop and writeLoop, and DeepCopy copies through
 * a fresh stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;



namespace PCustomDataType {
	[System.Serializable]

	public class PMapObjHp : BaseProto{

		public ulong id;//目标唯一Id

		public byte type;//目标类型

		public uint petId;//宠物Id

		public ulong hp;//目标当前血量

		public ulong hpFull;//目标最大血量

		public bool isInc;//是否在战斗列表中

		public PMapObjHp() {}

		/// <summary>
		/// Mirrors write step for step; a stream written in a different field order would put
		/// health bytes into the wrong fields.
		/// </summary>
		public  void read(MemoryStream msdata) {
			//目标唯一Id
			this.id= proto_util.readULong(msdata);
			//目标类型
			this.type= proto_util.readUByte(msdata);
			//宠物Id
			this.petId= proto_util.readUInt(msdata);
			//目标当前血量
			this.hp= proto_util.readULong(msdata);
			//目标最大血量
			this.hpFull= proto_util.readULong(msdata);
			//是否在战斗列表中
			this.isInc= proto_util.readBool(msdata);
		}

		public void write(MemoryStream msdata) {
			//目标唯一Id
			proto_util.writeULong(msdata, this.id);
			//目标类型
			proto_util.writeUByte(msdata, this.type);
			//宠物Id
			proto_util.writeUInt(msdata, this.petId);
			//目标当前血量
			proto_util.writeULong(msdata, this.hp);
			//目标最大血量
			proto_util.writeULong(msdata, this.hpFull);
			//是否在战斗列表中
			proto_util.writeBool(msdata, this.isInc);
		}
		public static void readLoop(MemoryStream msdata, List<PMapObjHp> p) {
			int PMapObjHpLoopLen = proto_util.readShort(msdata);
			for(int i=0;i<PMapObjHpLoopLen;i++){
				PMapObjHp PMapObjHpItem=new PMapObjHp();
				PMapObjHpItem.read(msdata);
				p.Add(PMapObjHpItem);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PMapObjHp> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var PMapObjHpItem in p){
				PMapObjHpItem.write(msdata);
			}
		}

		/// <summary>
		/// All fields are value types, so this clone is already independent of the original.
		/// </summary>
		public PMapObjHp ShallowCopy()
		{
			return (PMapObjHp)this.MemberwiseClone();
		}

		public PMapObjHp DeepCopy()
		{   
			MemoryStream stream = new MemoryStream();   
			this.write(stream);   
			stream.Position = 0;   
			PMapObjHp model = new PMapObjHp();	
			model.read(stream);            
			return model; 
		}
	}
}
