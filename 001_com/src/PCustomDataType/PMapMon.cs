/*
 * Holds a map entity record with position, level, direction, 64-bit health, speed, buff ids,
 * state, guild and server ids, shield values and a nested list of PRobot records, and serialises
 * it to a MemoryStream. read and write visit fields in one order; the buff list uses proto_util
 * list helpers while the robots go through PRobot.readLoop and PRobot.writeLoop, so the nested
 * records are framed by PRobot's own code. DeepCopy round-trips the whole tree through a stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;



namespace PCustomDataType {
	[System.Serializable]
	public class PMapMon : BaseProto {
		public uint id;//怪物ID
		public ushort x;//坐标X
		public ushort y;//坐标Y
		public uint monid;//怪物配置ID
		public ushort lvl;//等级
		public byte dir;//怪物朝向
		public ulong hp;//怪物生命
		public ulong hpFull;//生命上限
		public ushort speed;//移动速度
		public List<uint> buffList;//Buff
		public uint state;//状态
		public uint guildId;//公会ID
		public List<PRobot> robot;//玩家机器人
		public uint serverId;//服务器id
		public uint shield;//盾
		public uint shieldFull;//盾上限
		/// <summary>
		/// Both lists are created here so read can fill them in place, buffList through
		/// readLoopUInt and robot through PRobot.readLoop.
		/// </summary>
		public PMapMon() {
			buffList=new List<uint>();
			robot=new List<PRobot>();
		}
		public  void read(MemoryStream msdata) {
			//怪物ID
			this.id= proto_util.readUInt(msdata);
			//坐标X
			this.x= proto_util.readUShort(msdata);
			//坐标Y
			this.y= proto_util.readUShort(msdata);
			//怪物配置ID
			this.monid= proto_util.readUInt(msdata);
			//等级
			this.lvl= proto_util.readUShort(msdata);
			//怪物朝向
			this.dir= proto_util.readUByte(msdata);
			//怪物生命
			this.hp= proto_util.readULong(msdata);
			//生命上限
			this.hpFull= proto_util.readULong(msdata);
			//移动速度
			this.speed= proto_util.readUShort(msdata);
			//Buff
			proto_util.readLoopUInt(msdata,buffList);
			//状态
			this.state= proto_util.readUInt(msdata);
			//公会ID
			this.guildId= proto_util.readUInt(msdata);
			//玩家机器人
			PRobot.readLoop(msdata,robot);
			//服务器id
			this.serverId= proto_util.readUInt(msdata);
			//盾
			this.shield= proto_util.readUInt(msdata);
			//盾上限
			this.shieldFull= proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata) {
			//怪物ID
			proto_util.writeUInt(msdata, this.id);
			//坐标X
			proto_util.writeUShort(msdata, this.x);
			//坐标Y
			proto_util.writeUShort(msdata, this.y);
			//怪物配置ID
			proto_util.writeUInt(msdata, this.monid);
			//等级
			proto_util.writeUShort(msdata, this.lvl);
			//怪物朝向
			proto_util.writeUByte(msdata, this.dir);
			//怪物生命
			proto_util.writeULong(msdata, this.hp);
			//生命上限
			proto_util.writeULong(msdata, this.hpFull);
			//移动速度
			proto_util.writeUShort(msdata, this.speed);
			//Buff
			proto_util.writeLoopUInt(msdata, this.buffList);
			//状态
			proto_util.writeUInt(msdata, this.state);
			//公会ID
			proto_util.writeUInt(msdata, this.guildId);
			//玩家机器人
			PRobot.writeLoop(msdata, this.robot);
			//服务器id
			proto_util.writeUInt(msdata, this.serverId);
			//盾
			proto_util.writeUInt(msdata, this.shield);
			//盾上限
			proto_util.writeUInt(msdata, this.shieldFull);
		}
		/// <summary>
		/// Each item carries its own buff and robot lists, so one record consumes a variable amount
		/// of the stream; items are read strictly in order and cannot be skipped by a fixed size.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PMapMon> p) {
			int PMapMonLoopLen = proto_util.readShort(msdata);
			for(int i=0;i<PMapMonLoopLen;i++){
				PMapMon PMapMonItem=new PMapMon();
				PMapMonItem.read(msdata);
				p.Add(PMapMonItem);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PMapMon> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var PMapMonItem in p){
				PMapMonItem.write(msdata);
			}
		}

		/// <summary>
		/// Only the top level is copied: buffList and robot, and the PRobot objects inside it, stay
		/// shared with the original.
		/// </summary>
		public PMapMon ShallowCopy()
		{
			return (PMapMon)this.MemberwiseClone();
		}

		public PMapMon DeepCopy()
		{   
			MemoryStream stream = new MemoryStream();   
			this.write(stream);   
			stream.Position = 0;   
			PMapMon model = new PMapMon();	
			model.read(stream);            
			return model; 
		}
	}
}
