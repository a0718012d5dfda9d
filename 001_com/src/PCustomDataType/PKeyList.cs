/*
 * Pairs an unsigned key with a list of unsigned 32-bit values, writing the key first and then the
 * list through proto_util's list helpers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PKeyList : BaseProto
	{
		public uint key;
		public List<uint> list;

		public PKeyList()
		{
			list = new List<uint>();
		}

		public void read(MemoryStream msdata)
		{
			key = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, list);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, key);
			proto_util.writeLoopUInt(msdata, list);
		}

		/// <summary>
		/// Each new PKeyList gets its own empty list before read fills it.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PKeyList> p)
		{
			int size = proto_util.readShort(msdata);

			for(int i = 0; i < size; ++i)
			{
				PKeyList v = new PKeyList();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PKeyList> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKeyList n in p)
				n.write(msdata);
		}

		/// <summary>
		/// MemberwiseClone leaves both objects pointing at one list; use DeepCopy when the copy's
		/// list must change independently.
		/// </summary>
		public PKeyList ShallowCopy()
		{
			return (PKeyList)MemberwiseClone();
		}

		public PKeyList DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PKeyList msd = new PKeyList();
			msd.read(ms);
			return msd;
		}
	}
}
