/*
 * Serializes a byte type and three ushort counters to and from a MemoryStream through proto_util,
 * with read and write keeping one field order. The list helpers put a short count first, and
 * DeepCopy round-trips the record through a temporary stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType{
	[System.Serializable]
	public class PTaskCount:Proto.BaseProto
	{
		public byte type;
		public ushort accept;
		public ushort giveup;
		public ushort total;

		public PTaskCount()
		{
		}

		public void read(MemoryStream msdata)
		{
			// Reads the byte first, then the three ushorts in the same order write uses; any
			// mismatch would shift every later value.
			type = proto_util.readUByte(msdata);
			accept = proto_util.readUShort(msdata);
			giveup = proto_util.readUShort(msdata);
			total = proto_util.readUShort(msdata);

		}
		
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeUShort(msdata, accept);
			proto_util.writeUShort(msdata, giveup);
			proto_util.writeUShort(msdata, total);

		}
		public static void readLoop(MemoryStream msdata, List<PTaskCount> p)
		{
			int len = proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PTaskCount v = new PTaskCount();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PTaskCount> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PTaskCount i in p)
			{
				i.write(msdata);
			}
		}
		
		public PTaskCount ShallowCopy()
		{
			return (PTaskCount)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Every field is a value type, so the result matches ShallowCopy, only reached through
		/// serialization.
		/// </summary>
		public PTaskCount DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			write(tmp);
			tmp.Position = 0;

			PTaskCount ret = new PTaskCount();
			ret.read(tmp);

			return ret;
		}
	}
}
