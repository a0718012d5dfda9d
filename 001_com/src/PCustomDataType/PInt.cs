/*
 * Holds a list of unsigned 32-bit values and moves it to and from a MemoryStream through
 * proto_util, with static helpers for a short-count-prefixed list of such records and two ways to
 * copy one.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PInt : BaseProto
	{
		public List<uint> element;

		public PInt()
		{
			element = new List<uint>();
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, element);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeLoopUInt(msdata, element);
		}

		/// <summary>
		/// Appends to p without clearing it; the record count comes from a leading short.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PInt> p)
		{
			int size = proto_util.readShort(msdata);

			for(int i = 0; i < size; ++i)
			{
				PInt v = new PInt();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PInt> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PInt n in p)
				n.write(msdata);
		}

		/// <summary>
		/// Shares the element list with the original, so a change to either list shows in both.
		/// </summary>
		public PInt ShallowCopy()
		{
			return (PInt)MemberwiseClone();
		}

		public PInt DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PInt msd = new PInt();
			msd.read(ms);
			return msd;
		}
	}
}
