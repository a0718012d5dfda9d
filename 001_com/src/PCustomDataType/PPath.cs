/*
 * Moves an x, y pair of unsigned 16-bit values to and from a MemoryStream through proto_util, x
 * first; readLoop and writeLoop carry count-prefixed lists, and DeepCopy copies by writing then
 * reading back.
 */
using System;
using Proto;
using System.Collections.Generic;
using System.IO;
using XLua;

namespace PCustomDataType
{
	[Serializable]
	public class PPath : BaseProto
	{
		public ushort x;
		public ushort y;

		public PPath() 
		{
		}

		public void read(MemoryStream msdata) 
		{
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
		}

		public void write(MemoryStream msdata) 
		{
			proto_util.writeUShort(msdata, x);
			proto_util.writeUShort(msdata, y);
		}
		public static void readLoop(MemoryStream msdata, List<PCustomDataType.PPath> p) 
		{
			// The count is read as signed 16-bit, so a negative count adds nothing; items are
			// appended to p, which is not cleared.
			int count = proto_util.readShort(msdata);
			for (int i = 0; i < count; i++)
			{
				PCustomDataType.PPath v = new PCustomDataType.PPath();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PCustomDataType.PPath> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}
		public PPath ShallowCopy()
		{
			return (PPath) this.MemberwiseClone();
		}
	   
		public PPath DeepCopy()
		{
			var input = new MemoryStream();
			write(input);
			input.Position = 0;
			var newdata = new PPath();
			newdata.read(input);
			return newdata;
		}
	}
}
