/*
 * Carries an id, a value and a count-prefixed list of PPayIndexState entries, read and written
 * through proto_util in that order; readLoop and writeLoop frame many such records behind a signed
 * 16-bit count.
 */
using System;
using Proto;
using System.Collections.Generic;
using System.IO;
using XLua;

namespace PCustomDataType
{
	[Serializable]
	public class PPayActivityUpdate : BaseProto
	{
		public uint id;
		public uint value;
		public List<PCustomDataType.PPayIndexState> state;

		public PPayActivityUpdate() 
		{
			// The state list is created here because readLoop adds to it rather than assigning a
			// new list.
			this.state = new List<PCustomDataType.PPayIndexState>();
		}

		public void read(MemoryStream msdata) 
		{
			id = proto_util.readUInt(msdata);
			value = proto_util.readUInt(msdata);
			PCustomDataType.PPayIndexState.readLoop(msdata, state);
		}

		public void write(MemoryStream msdata) 
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, value);
			PCustomDataType.PPayIndexState.writeLoop(msdata, state);
		}
		public static void readLoop(MemoryStream msdata, List<PCustomDataType.PPayActivityUpdate> p) 
		{
			int count = proto_util.readShort(msdata);
			for (int i = 0; i < count; i++)
			{
				PCustomDataType.PPayActivityUpdate v = new PCustomDataType.PPayActivityUpdate();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PCustomDataType.PPayActivityUpdate> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}
		public PPayActivityUpdate ShallowCopy()
		{
			return (PPayActivityUpdate) this.MemberwiseClone();
		}
	   
		public PPayActivityUpdate DeepCopy()
		{
			var input = new MemoryStream();
			write(input);
			// write leaves the position at the end of the stream, so it is rewound to let read
			// start from the first byte written.
			input.Position = 0;
			var newdata = new PPayActivityUpdate();
			newdata.read(input);
			return newdata;
		}
	}
}
