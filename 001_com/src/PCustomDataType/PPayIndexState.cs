/*
 * Encodes a flat record of index, state and times through proto_util, in that order, and is read
 * as the state list inside PPayActivityUpdate. Every field is a value type, so ShallowCopy already
 * yields an independent copy, and DeepCopy gives the same result by round-tripping through a
 * MemoryStream.
 */
using System;
using Proto;
using System.Collections.Generic;
using System.IO;
using XLua;

namespace PCustomDataType
{
	[Serializable]
	public class PPayIndexState : BaseProto
	{
		public byte index;
		public byte state;
		public uint times;

		public PPayIndexState() 
		{
		}

		public void read(MemoryStream msdata) 
		{
			index = proto_util.readUByte(msdata);
			state = proto_util.readUByte(msdata);
			times = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata) 
		{
			proto_util.writeUByte(msdata, index);
			proto_util.writeUByte(msdata, state);
			proto_util.writeUInt(msdata, times);
		}
		public static void readLoop(MemoryStream msdata, List<PCustomDataType.PPayIndexState> p) 
		{
			// Items are added after any already in p; a count read as negative adds none.
			int count = proto_util.readShort(msdata);
			for (int i = 0; i < count; i++)
			{
				PCustomDataType.PPayIndexState v = new PCustomDataType.PPayIndexState();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PCustomDataType.PPayIndexState> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}
		public PPayIndexState ShallowCopy()
		{
			return (PPayIndexState) this.MemberwiseClone();
		}
	   
		public PPayIndexState DeepCopy()
		{
			var input = new MemoryStream();
			write(input);
			input.Position = 0;
			var newdata = new PPayIndexState();
			newdata.read(input);
			return newdata;
		}
	}
}
