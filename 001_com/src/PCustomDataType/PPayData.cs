/*
 * Serializes one entry of the PPayData list used by PPayActivityInfo: index, value and state, then
 * a count-prefixed PGoodsSimple reward list, then times and limitTimes, through proto_util.
 * DeepCopy rebuilds the whole entry, reward list included, by writing it to a stream and reading
 * it into a new instance.
 */
using System;
using Proto;
using System.Collections.Generic;
using System.IO;
using XLua;

namespace PCustomDataType
{
	[Serializable]
	public class PPayData : BaseProto
	{
		public byte index;
		public uint value;
		public byte state;
		public List<PCustomDataType.PGoodsSimple> reward;
		public uint times;
		public uint limitTimes;

		public PPayData() 
		{
			this.reward = new List<PCustomDataType.PGoodsSimple>();
		}

		public void read(MemoryStream msdata) 
		{
			index = proto_util.readUByte(msdata);
			value = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			// The reward count precedes its items in the stream, so times is read only after every
			// reward record has been consumed.
			PCustomDataType.PGoodsSimple.readLoop(msdata, reward);
			times = proto_util.readUInt(msdata);
			limitTimes = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata) 
		{
			proto_util.writeUByte(msdata, index);
			proto_util.writeUInt(msdata, value);
			proto_util.writeUByte(msdata, state);
			PCustomDataType.PGoodsSimple.writeLoop(msdata, reward);
			proto_util.writeUInt(msdata, times);
			proto_util.writeUInt(msdata, limitTimes);
		}
		public static void readLoop(MemoryStream msdata, List<PCustomDataType.PPayData> p) 
		{
			int count = proto_util.readShort(msdata);
			for (int i = 0; i < count; i++)
			{
				PCustomDataType.PPayData v = new PCustomDataType.PPayData();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PCustomDataType.PPayData> p)
		{
			// Example: a list of 2 entries writes the short 2, then each entry's fields in full,
			// back to back.
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}
		public PPayData ShallowCopy()
		{
			return (PPayData) this.MemberwiseClone();
		}
	   
		public PPayData DeepCopy()
		{
			var input = new MemoryStream();
			write(input);
			input.Position = 0;
			var newdata = new PPayData();
			newdata.read(input);
			return newdata;
		}
	}
}
