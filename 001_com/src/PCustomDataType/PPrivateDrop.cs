/*
 * Carries a record of id, x, y and a nested PGoodsSimple, and moves it to and from a MemoryStream
 * in a fixed field order that read and write must both keep. readLoop and writeLoop frame a list
 * of these records with a signed 16-bit count. DeepCopy reuses write and then read to build a
 * separate instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PPrivateDrop : BaseProto
	{
		public System.UInt32 id;
		public System.UInt16 x;
		public System.UInt16 y;
		public PGoodsSimple item;

		public PPrivateDrop()
		{
			// item is created here because read calls item.read on the existing object instead of
			// assigning a new one.
			item = new PGoodsSimple();
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
			item.read(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUShort(msdata, x);
			proto_util.writeUShort(msdata, y);
			item.write(msdata);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPrivateDrop> p)
		{
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPrivateDrop instance = new PPrivateDrop();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPrivateDrop> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPrivateDrop item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPrivateDrop ShallowCopy()
		{
			return (PPrivateDrop)this.MemberwiseClone();
		}

		public PPrivateDrop DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPrivateDrop copy = new PPrivateDrop();
			copy.read(ms);

			return copy;
		}
	}
}
