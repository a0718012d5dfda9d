// generate code
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PElfSoul : BaseProto
	{
		public uint id;
		public uint elfId;
		public uint pos;
		public byte star;
		public uint lvl;
		public PElfSoul()
		{
		}
		/// <summary>
		/// Uses the same field order as write: id, elfId, pos, star and lvl, with star as a byte
		/// between uints. PElf.read calls readLoop on these right after its equip list, so this
		/// layout is also part of PElf's layout.
		/// </summary>
		public void read(MemoryStream msdata){
			this.id = proto_util.readUInt(msdata);
			this.elfId = proto_util.readUInt(msdata);
			this.pos = proto_util.readUInt(msdata);
			this.star = proto_util.readUByte(msdata);
			this.lvl = proto_util.readUInt(msdata);
		}
		public void write(MemoryStream msdata){
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, elfId);
			proto_util.writeUInt(msdata, pos);
			proto_util.writeUByte(msdata, star);
			proto_util.writeUInt(msdata, lvl);
		}
		/// <summary>
		/// Appends to p instead of replacing it, so a caller that wants only the streamed souls
		/// must pass an empty list, as PElf's constructor does.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PElfSoul> p)
		{
			int len;
			len = (int)proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PElfSoul proto;
				proto = new PElfSoul();
				proto.read(msdata);
				p.Add(proto);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PElfSoul> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var proto in p)
			{
				proto.write(msdata);
			}
		}
		/// <summary>
		/// Every field is a value, so this clone shares nothing with the original.
		/// </summary>
		public PElfSoul ShallowCopy()
		{
			return (PElfSoul)this.MemberwiseClone();
		}
		public PElfSoul DeepCopy()
		{
			MemoryStream stream;
			PElfSoul other;
			stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			other = new PElfSoul();
			other.read(stream);
			return other;
		}
	}
}
