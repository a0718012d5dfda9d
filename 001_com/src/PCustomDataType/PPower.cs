/*
 * Reads and writes a power record made of fixed-width fields, and reads or writes lists of records
 * behind a short count. read and write share the order id, powerId, count, repos, level, exp,
 * fight. Changing the order or a field's width in one method but not the other shifts every later
 * field. DeepCopy relies on that match, because it writes the record to a MemoryStream and reads
 * it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// Power record made only of fixed-size fields: 4+4+4+1+2+4+4 = 23 bytes per record.
	/// </summary>
	[System.Serializable]
	public class PPower : BaseProto
	{
		public System.UInt32 id;
		public System.UInt32 powerId;
		public System.UInt32 count;
		public System.Byte repos;
		public System.UInt16 level;
		public System.UInt32 exp;
		public System.UInt32 fight;

		public PPower()
		{
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			powerId = proto_util.readUInt(msdata);
			count = proto_util.readUInt(msdata);
			// repos is the only byte and level the only 16-bit field. The other five fields are
			// 32-bit.
			repos = proto_util.readUByte(msdata);
			level = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			fight = proto_util.readUInt(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, powerId);
			proto_util.writeUInt(msdata, count);
			proto_util.writeUByte(msdata, repos);
			proto_util.writeUShort(msdata, level);
			proto_util.writeUInt(msdata, exp);
			proto_util.writeUInt(msdata, fight);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPower> p)
		{
			// With no strings, every record after the count has the same length. Records are
			// appended to p.
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPower instance = new PPower();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPower> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPower item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPower ShallowCopy()
		{
			return (PPower)this.MemberwiseClone();
		}

		public PPower DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPower copy = new PPower();
			copy.read(ms);

			return copy;
		}
	}
}
