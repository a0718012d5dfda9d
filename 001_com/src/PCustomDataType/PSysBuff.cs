/*
 * Serializes a record of a ushort id and a uint time to and from a MemoryStream through
 * proto_util, with read and write sharing one field order. The list helpers put a short count
 * first, and DeepCopy round-trips the record through a temporary stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType{
	[System.Serializable]
	public class PSysBuff:Proto.BaseProto
	{
		public ushort id;
		public uint time;

		public PSysBuff()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUShort(msdata);
			time = proto_util.readUInt(msdata);

		}
		
		public void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, id);
			proto_util.writeUInt(msdata, time);

		}
		public static void readLoop(MemoryStream msdata, List<PSysBuff> p)
		{
			int len = proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PSysBuff v = new PSysBuff();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PSysBuff> p)
		{
			// The count goes first so that readLoop knows how many elements to read back.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PSysBuff i in p)
			{
				i.write(msdata);
			}
		}
		
		public PSysBuff ShallowCopy()
		{
			return (PSysBuff)this.MemberwiseClone();
		}
		
		public PSysBuff DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			write(tmp);
			tmp.Position = 0;

			PSysBuff ret = new PSysBuff();
			ret.read(tmp);

			return ret;
		}
	}
}
