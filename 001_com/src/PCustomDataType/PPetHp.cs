/*
 * Reads and writes the pet health record and lists of them behind a short count. Records are
 * copied either by MemberwiseClone or by a write-then-read round trip through a MemoryStream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// Pet health as three unsigned 64-bit values, id then hp then hpFull, for 24 bytes in a fixed
	/// layout.
	/// </summary>
	[System.Serializable]
	public class PPetHp : BaseProto
	{
		public System.UInt64 id;
		public System.UInt64 hp;
		public System.UInt64 hpFull;

		public PPetHp()
		{
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			id = proto_util.readULong(msdata);
			// hp is read between id and hpFull. write must keep the same order, or the two health
			// values come back swapped.
			hp = proto_util.readULong(msdata);
			hpFull = proto_util.readULong(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeULong(msdata, hp);
			proto_util.writeULong(msdata, hpFull);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPetHp> p)
		{
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPetHp instance = new PPetHp();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPetHp> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPetHp item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPetHp ShallowCopy()
		{
			return (PPetHp)this.MemberwiseClone();
		}

		public PPetHp DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			// Position goes back to 0 after write so that read sees the three values from the
			// first one.
			ms.Position = 0;

			PPetHp copy = new PPetHp();
			copy.read(ms);

			return copy;
		}
	}
}
