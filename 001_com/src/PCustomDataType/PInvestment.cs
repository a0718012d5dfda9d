/*
 * Serializes a fixed three-field record: id and n as unsigned shorts, then state as one unsigned
 * byte, written and read in the same order through proto_util.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PInvestment : BaseProto
	{
		public ushort id;
		public ushort n;
		public byte state;

		public PInvestment()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUShort(msdata);
			n = proto_util.readUShort(msdata);
			state = proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, id);
			proto_util.writeUShort(msdata, n);
			proto_util.writeUByte(msdata, state);
		}

		/// <summary>
		/// Reads a short count, then that many records, appending them after whatever p already
		/// holds.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PInvestment> p)
		{
			int size = proto_util.readShort(msdata);

			for(int i = 0; i < size; ++i)
			{
				PInvestment v = new PInvestment();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PInvestment> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PInvestment n in p)
				n.write(msdata);
		}

		public PInvestment ShallowCopy()
		{
			return (PInvestment)MemberwiseClone();
		}

		/// <summary>
		/// Copies by writing this record into a fresh stream, rewinding to position 0 so read
		/// starts at the first byte, and reading into a new instance.
		/// </summary>
		public PInvestment DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PInvestment msd = new PInvestment();
			msd.read(ms);
			return msd;
		}
	}
}
