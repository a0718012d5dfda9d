// generate code
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PEquip : BaseProto
	{
		public byte pos;
		public byte transLvl;
		public byte transExp;
		public uint fightPoint;
		public byte wingLvl;
		public List<PKeyValue> wingAttr;
		public List<PEquipAppraise> appraiseAttr;
		public List<uint> ringStrenAttr;
		public byte elemType;
		/// <summary>
		/// All three lists are created up front because read fills them by appending.
		/// </summary>
		public PEquip()
		{
			this.wingAttr = new List<PKeyValue>();
			this.appraiseAttr = new List<PEquipAppraise>();
			this.ringStrenAttr = new List<uint>();
		}
		/// <summary>
		/// Reads the scalars first, then wingAttr, appraiseAttr and ringStrenAttr in that order,
		/// and elemType last; write emits the same sequence, so a field added to one method must go
		/// at the same place in the other. ringStrenAttr goes through proto_util's uint loop
		/// helpers rather than a proto type's readLoop.
		/// </summary>
		public void read(MemoryStream msdata){
			this.pos = proto_util.readUByte(msdata);
			this.transLvl = proto_util.readUByte(msdata);
			this.transExp = proto_util.readUByte(msdata);
			this.fightPoint = proto_util.readUInt(msdata);
			this.wingLvl = proto_util.readUByte(msdata);
			PKeyValue.readLoop(msdata, wingAttr);
			PEquipAppraise.readLoop(msdata, appraiseAttr);
			proto_util.readLoopUInt(msdata, ringStrenAttr);
			this.elemType = proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata){
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUByte(msdata, transLvl);
			proto_util.writeUByte(msdata, transExp);
			proto_util.writeUInt(msdata, fightPoint);
			proto_util.writeUByte(msdata, wingLvl);
			PKeyValue.writeLoop(msdata, wingAttr);
			PEquipAppraise.writeLoop(msdata, appraiseAttr);
			proto_util.writeLoopUInt(msdata, ringStrenAttr);
			proto_util.writeUByte(msdata, elemType);
		}
		public static void readLoop(MemoryStream msdata, List<PEquip> p)
		{
			int len;
			len = (int)proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PEquip proto;
				proto = new PEquip();
				proto.read(msdata);
				p.Add(proto);
			}
		}
		/// <summary>
		/// Because of the (short) cast, the list can hold at most 32767 elements if readLoop is to
		/// get the same count back.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PEquip> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var proto in p)
			{
				proto.write(msdata);
			}
		}
		/// <summary>
		/// The clone shares all three lists with the original; use DeepCopy when the copy's
		/// attributes will be edited.
		/// </summary>
		public PEquip ShallowCopy()
		{
			return (PEquip)this.MemberwiseClone();
		}
		public PEquip DeepCopy()
		{
			MemoryStream stream;
			PEquip other;
			stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			other = new PEquip();
			other.read(stream);
			return other;
		}
	}
}
