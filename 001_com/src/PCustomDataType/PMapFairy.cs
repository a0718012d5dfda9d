/*
 * Holds a map record with role and guild ids, a name, a fairy byte, position, health values and a
 * list of ulong role ids, and serialises it to a MemoryStream through proto_util. The constructor
 * gives name and robRoles starting values so a new instance can be written or filled by read.
 * readLoop and writeLoop frame lists of these records with a short count, and DeepCopy copies by
 * writing and re-reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;



namespace PCustomDataType {
	[System.Serializable]

	public class PMapFairy : BaseProto{

		public ulong roleId;//玩家Id

		public uint guildId;//所属公会Id

		public string name;//角色名称

		public byte fairyId;//精灵id

		public ushort x;//坐标X

		public ushort y;//坐标Y

		public byte robbedTimes;//被抢夺的次数

		public uint hp;//当前血量

		public uint hpFull;//血量上限

		public List<ulong> robRoles;//正在抢夺的玩家

		public PMapFairy() {
			name=string.Empty;
			// read fills this existing list through readLoopULong instead of assigning a new one,
			// so it is created here.
			robRoles=new List<ulong>();
		}

		public  void read(MemoryStream msdata) {
			//玩家Id
			this.roleId= proto_util.readULong(msdata);
			//所属公会Id
			this.guildId= proto_util.readUInt(msdata);
			//角色名称
			this.name= proto_util.readString(msdata);
			//精灵id
			this.fairyId= proto_util.readUByte(msdata);
			//坐标X
			this.x= proto_util.readUShort(msdata);
			//坐标Y
			this.y= proto_util.readUShort(msdata);
			//被抢夺的次数
			this.robbedTimes= proto_util.readUByte(msdata);
			//当前血量
			this.hp= proto_util.readUInt(msdata);
			//血量上限
			this.hpFull= proto_util.readUInt(msdata);
			//正在抢夺的玩家
			proto_util.readLoopULong(msdata,robRoles);
		}

		public void write(MemoryStream msdata) {
			//玩家Id
			proto_util.writeULong(msdata, this.roleId);
			//所属公会Id
			proto_util.writeUInt(msdata, this.guildId);
			//角色名称
			proto_util.writeString(msdata, this.name);
			//精灵id
			proto_util.writeUByte(msdata, this.fairyId);
			//坐标X
			proto_util.writeUShort(msdata, this.x);
			//坐标Y
			proto_util.writeUShort(msdata, this.y);
			//被抢夺的次数
			proto_util.writeUByte(msdata, this.robbedTimes);
			//当前血量
			proto_util.writeUInt(msdata, this.hp);
			//血量上限
			proto_util.writeUInt(msdata, this.hpFull);
			//正在抢夺的玩家
			proto_util.writeLoopULong(msdata, this.robRoles);
		}
		public static void readLoop(MemoryStream msdata, List<PMapFairy> p) {
			int PMapFairyLoopLen = proto_util.readShort(msdata);
			for(int i=0;i<PMapFairyLoopLen;i++){
				PMapFairy PMapFairyItem=new PMapFairy();
				PMapFairyItem.read(msdata);
				p.Add(PMapFairyItem);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PMapFairy> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var PMapFairyItem in p){
				PMapFairyItem.write(msdata);
			}
		}

		/// <summary>
		/// MemberwiseClone shares the robRoles list, so changes to it show in both objects;
		/// DeepCopy gives the copy its own list from the new instance's constructor.
		/// </summary>
		public PMapFairy ShallowCopy()
		{
			return (PMapFairy)this.MemberwiseClone();
		}

		public PMapFairy DeepCopy()
		{   
			MemoryStream stream = new MemoryStream();   
			this.write(stream);   
			stream.Position = 0;   
			PMapFairy model = new PMapFairy();	
			model.read(stream);            
			return model; 
		}
	}
}
