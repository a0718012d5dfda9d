/*
 * Holds a role record with an id, name, vip and job bytes, a list of title ids, equipment values,
 * guild name and position, a medal value and flags, serialised field by field to a MemoryStream.
 * read and write keep the same order, which is the wire layout, with the two strings and the title
 * list handled by proto_util helpers. Lists of records use readLoop and writeLoop with a short
 * count, and DeepCopy copies by round-tripping through a stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;



namespace PCustomDataType {
	[System.Serializable]

	public class PMapLove : BaseProto{

		public ulong id;//角色ID

		public string name;//角色名称

		public byte vip;//VIP等级

		public byte job;//职业

		public List<uint> titleList;//称号ID列表

		public uint weapon;//武器

		public uint fashion;//时装

		public uint wing;//翅膀

		public byte wingAwakeLevel;//翅膀觉醒等级

		public byte guard;//是否守卫

		public string guildName;//行会名称

		public byte guildPosition;//行会职位

		public ushort medal;//勋章值

		public byte nameBeautify;//是否名字美化

		/// <summary>
		/// Starts both strings and titleList with values so write has something to emit and read
		/// has a list to fill through readLoopUInt.
		/// </summary>
		public PMapLove() {
			name=string.Empty;
			titleList=new List<uint>();
			guildName=string.Empty;
		}

		/// <summary>
		/// The title list sits between job and weapon, so its encoded length decides where weapon
		/// and every later field begin; read and write keep it in the same slot.
		/// </summary>
		public  void read(MemoryStream msdata) {
			//角色ID
			this.id= proto_util.readULong(msdata);
			//角色名称
			this.name= proto_util.readString(msdata);
			//VIP等级
			this.vip= proto_util.readUByte(msdata);
			//职业
			this.job= proto_util.readUByte(msdata);
			//称号ID列表
			proto_util.readLoopUInt(msdata,titleList);
			//武器
			this.weapon= proto_util.readUInt(msdata);
			//时装
			this.fashion= proto_util.readUInt(msdata);
			//翅膀
			this.wing= proto_util.readUInt(msdata);
			//翅膀觉醒等级
			this.wingAwakeLevel= proto_util.readUByte(msdata);
			//是否守卫
			this.guard= proto_util.readUByte(msdata);
			//行会名称
			this.guildName= proto_util.readString(msdata);
			//行会职位
			this.guildPosition= proto_util.readUByte(msdata);
			//勋章值
			this.medal= proto_util.readUShort(msdata);
			//是否名字美化
			this.nameBeautify= proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata) {
			//角色ID
			proto_util.writeULong(msdata, this.id);
			//角色名称
			proto_util.writeString(msdata, this.name);
			//VIP等级
			proto_util.writeUByte(msdata, this.vip);
			//职业
			proto_util.writeUByte(msdata, this.job);
			//称号ID列表
			proto_util.writeLoopUInt(msdata, this.titleList);
			//武器
			proto_util.writeUInt(msdata, this.weapon);
			//时装
			proto_util.writeUInt(msdata, this.fashion);
			//翅膀
			proto_util.writeUInt(msdata, this.wing);
			//翅膀觉醒等级
			proto_util.writeUByte(msdata, this.wingAwakeLevel);
			//是否守卫
			proto_util.writeUByte(msdata, this.guard);
			//行会名称
			proto_util.writeString(msdata, this.guildName);
			//行会职位
			proto_util.writeUByte(msdata, this.guildPosition);
			//勋章值
			proto_util.writeUShort(msdata, this.medal);
			//是否名字美化
			proto_util.writeUByte(msdata, this.nameBeautify);
		}
		public static void readLoop(MemoryStream msdata, List<PMapLove> p) {
			int PMapLoveLoopLen = proto_util.readShort(msdata);
			for(int i=0;i<PMapLoveLoopLen;i++){
				PMapLove PMapLoveItem=new PMapLove();
				PMapLoveItem.read(msdata);
				p.Add(PMapLoveItem);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PMapLove> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var PMapLoveItem in p){
				PMapLoveItem.write(msdata);
			}
		}

		/// <summary>
		/// The clone shares titleList with this object; use DeepCopy when the list has to change
		/// independently.
		/// </summary>
		public PMapLove ShallowCopy()
		{
			return (PMapLove)this.MemberwiseClone();
		}

		public PMapLove DeepCopy()
		{   
			MemoryStream stream = new MemoryStream();   
			this.write(stream);   
			stream.Position = 0;   
			PMapLove model = new PMapLove();	
			model.read(stream);            
			return model; 
		}
	}
}
