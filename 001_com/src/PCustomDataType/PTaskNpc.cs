/*
 * Serializes three uint fields followed by two ushort fields, x and y, to and from a MemoryStream
 * through proto_util, with read and write sharing one field order. The list helpers put a short
 * count first, and DeepCopy round-trips the record through a temporary stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType{
	[System.Serializable]
	public class PTaskNpc:Proto.BaseProto
	{
		public uint id;
		public uint npcId;
		public uint mapId;
		public ushort x;
		public ushort y;

		public PTaskNpc()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			npcId = proto_util.readUInt(msdata);
			mapId = proto_util.readUInt(msdata);
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);

		}
		
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, npcId);
			proto_util.writeUInt(msdata, mapId);
			proto_util.writeUShort(msdata, x);
			proto_util.writeUShort(msdata, y);

		}
		public static void readLoop(MemoryStream msdata, List<PTaskNpc> p)
		{
			// Reads the count that writeLoop wrote, then reads one element per iteration; each
			// element takes its fields in read's order and is appended to p.
			int len = proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PTaskNpc v = new PTaskNpc();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PTaskNpc> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PTaskNpc i in p)
			{
				i.write(msdata);
			}
		}
		
		public PTaskNpc ShallowCopy()
		{
			return (PTaskNpc)this.MemberwiseClone();
		}
		
		public PTaskNpc DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			write(tmp);
			tmp.Position = 0;

			PTaskNpc ret = new PTaskNpc();
			ret.read(tmp);

			return ret;
		}
	}
}
