// generate code
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PElfEquip : BaseProto
	{
		public uint id;
		public byte pos;
		public byte star;
		public PElfEquip()
		{
		}
		/// <summary>
		/// Reads id, pos and star in write's order. The record has no length prefix, so a reader
		/// relies on this exact field sequence to find where the next equip starts.
		/// </summary>
		public void read(MemoryStream msdata){
			this.id = proto_util.readUInt(msdata);
			this.pos = proto_util.readUByte(msdata);
			this.star = proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata){
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUByte(msdata, star);
		}
		public static void readLoop(MemoryStream msdata, List<PElfEquip> p)
		{
			int len;
			len = (int)proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PElfEquip proto;
				proto = new PElfEquip();
				proto.read(msdata);
				p.Add(proto);
			}
		}
		/// <summary>
		/// For a list of two equips, this writes the count 2 as a short, then the id, pos and star
		/// of the first and then of the second; PElf nests exactly this block in its own stream.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PElfEquip> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var proto in p)
			{
				proto.write(msdata);
			}
		}
		public PElfEquip ShallowCopy()
		{
			return (PElfEquip)this.MemberwiseClone();
		}
		public PElfEquip DeepCopy()
		{
			MemoryStream stream;
			PElfEquip other;
			stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			other = new PElfEquip();
			other.read(stream);
			return other;
		}
	}
}
