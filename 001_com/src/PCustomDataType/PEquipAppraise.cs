// generate code
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	// 装备的随机属性信息
	[System.Serializable]
	public class PEquipAppraise : BaseProto
	{
		public byte type;
		public bool isPerc;
		public uint val;
		public byte color;
		/// <summary>
		/// Nothing needs setting up here, because every field is a value type.
		/// </summary>
		public PEquipAppraise()
		{
		}
		/// <summary>
		/// Reads type, isPerc, val and color in write's order. isPerc uses the bool helpers rather
		/// than a byte, so it must stay a bool on both sides. PEquip and PEquipAppraiseArray both
		/// stream lists of these, so a layout change here changes theirs too.
		/// </summary>
		public void read(MemoryStream msdata){
			this.type = proto_util.readUByte(msdata);
			this.isPerc = proto_util.readBool(msdata);
			this.val = proto_util.readUInt(msdata);
			this.color = proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata){
			proto_util.writeUByte(msdata, type);
			proto_util.writeBool(msdata, isPerc);
			proto_util.writeUInt(msdata, val);
			proto_util.writeUByte(msdata, color);
		}
		public static void readLoop(MemoryStream msdata, List<PEquipAppraise> p)
		{
			int len;
			len = (int)proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PEquipAppraise proto;
				proto = new PEquipAppraise();
				proto.read(msdata);
				p.Add(proto);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PEquipAppraise> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var proto in p)
			{
				proto.write(msdata);
			}
		}
		public PEquipAppraise ShallowCopy()
		{
			return (PEquipAppraise)this.MemberwiseClone();
		}
		/// <summary>
		/// Round-trips through a fresh stream rewound to 0; for this all-value record it gives the
		/// same result as ShallowCopy.
		/// </summary>
		public PEquipAppraise DeepCopy()
		{
			MemoryStream stream;
			PEquipAppraise other;
			stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			other = new PEquipAppraise();
			other.read(stream);
			return other;
		}
	}
}
