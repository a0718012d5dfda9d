// generate code
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PElf : BaseProto
	{
		public uint id;
		public uint elfId;
		public uint pos;
		public byte star;
		public uint lvl;
		public uint exp;
		public byte soulNum;
		public byte state;
		public List<PElfEquip> equipList;
		public List<PElfSoul> list;
		public byte isAdventure;
		/// <summary>
		/// The constructor creates both lists empty because read appends into them through readLoop
		/// rather than assigning new lists.
		/// </summary>
		public PElf()
		{
			this.equipList = new List<PElfEquip>();
			this.list = new List<PElfSoul>();
		}
		/// <summary>
		/// Fields are read in the exact order write emits them, with the equip list and then the
		/// soul list nested between state and isAdventure, so changing either method alone shifts
		/// every later field. Calling read twice on one instance adds the list entries a second
		/// time, since nothing clears them.
		/// </summary>
		public void read(MemoryStream msdata){
			this.id = proto_util.readUInt(msdata);
			this.elfId = proto_util.readUInt(msdata);
			this.pos = proto_util.readUInt(msdata);
			this.star = proto_util.readUByte(msdata);
			this.lvl = proto_util.readUInt(msdata);
			this.exp = proto_util.readUInt(msdata);
			this.soulNum = proto_util.readUByte(msdata);
			this.state = proto_util.readUByte(msdata);
			PElfEquip.readLoop(msdata, equipList);
			PElfSoul.readLoop(msdata, list);
			this.isAdventure = proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata){
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, elfId);
			proto_util.writeUInt(msdata, pos);
			proto_util.writeUByte(msdata, star);
			proto_util.writeUInt(msdata, lvl);
			proto_util.writeUInt(msdata, exp);
			proto_util.writeUByte(msdata, soulNum);
			proto_util.writeUByte(msdata, state);
			PElfEquip.writeLoop(msdata, equipList);
			PElfSoul.writeLoop(msdata, list);
			proto_util.writeUByte(msdata, isAdventure);
		}
		/// <summary>
		/// Reads a short count, then that many elements, appending them to p without clearing it; a
		/// zero or negative count adds nothing.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PElf> p)
		{
			int len;
			len = (int)proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PElf proto;
				proto = new PElf();
				proto.read(msdata);
				p.Add(proto);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PElf> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var proto in p)
			{
				proto.write(msdata);
			}
		}
		public PElf ShallowCopy()
		{
			return (PElf)this.MemberwiseClone();
		}
		/// <summary>
		/// Writes to a fresh stream, rewinds it to 0 and reads into a new object, so the copy gets
		/// its own equip and soul lists; a ShallowCopy clone shares them.
		/// </summary>
		public PElf DeepCopy()
		{
			MemoryStream stream;
			PElf other;
			stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			other = new PElf();
			other.read(stream);
			return other;
		}
	}
}
