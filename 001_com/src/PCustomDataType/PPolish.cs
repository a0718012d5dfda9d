/*
 * Holds a slot, an upgrade flag and two uint lists, polish and polishTmp, and serializes them in
 * that order with proto_util, the lists through readLoopUInt and writeLoopUInt. Lists of records
 * use a short count, and DeepCopy clones by round-tripping through a stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PPolish : BaseProto
	{
		public System.Byte slot;
		public System.Byte isUpgrade;
		public List<System.UInt32> polish;
		public List<System.UInt32> polishTmp;

		public PPolish()
		{
			// Both lists must exist before read, which passes them to readLoopUInt instead of
			// assigning new ones.
			polish = new List<System.UInt32>();
			polishTmp = new List<System.UInt32>();
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			slot = proto_util.readUByte(msdata);
			isUpgrade = proto_util.readUByte(msdata);
			proto_util.readLoopUInt(msdata, polish);
			proto_util.readLoopUInt(msdata, polishTmp);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, slot);
			proto_util.writeUByte(msdata, isUpgrade);
			proto_util.writeLoopUInt(msdata, polish);
			proto_util.writeLoopUInt(msdata, polishTmp);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPolish> p)
		{
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPolish instance = new PPolish();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPolish> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPolish item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPolish ShallowCopy()
		{
			// The clone shares both lists with the original; DeepCopy gives each copy its own.
			return (PPolish)this.MemberwiseClone();
		}

		public PPolish DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPolish copy = new PPolish();
			copy.read(ms);

			return copy;
		}
	}
}
