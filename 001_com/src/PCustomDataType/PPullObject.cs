/*
 * Reads and writes a pulled object record, id then type then petId, x and y, and reads or writes
 * lists of records behind a short count. ShallowCopy clones the fields directly. DeepCopy rebuilds
 * a record by writing it to a temporary MemoryStream and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// Pulled object with a 64-bit id, a one-byte type, and three UInt32 values: petId, x, y.
	/// </summary>
	[System.Serializable]
	public class PPullObject : BaseProto
	{
		public System.UInt64 id;
		public System.Byte type;
		public System.UInt32 petId;
		/// <summary>
		/// x and y are unsigned, so they cannot hold negative values.
		/// </summary>
		public System.UInt32 x;
		public System.UInt32 y;

		public PPullObject()
		{
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			id = proto_util.readULong(msdata);
			type = proto_util.readUByte(msdata);
			petId = proto_util.readUInt(msdata);
			x = proto_util.readUInt(msdata);
			y = proto_util.readUInt(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, petId);
			proto_util.writeUInt(msdata, x);
			proto_util.writeUInt(msdata, y);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPullObject> p)
		{
			// Records are appended to p, and a count of zero or below adds none.
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPullObject instance = new PPullObject();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPullObject> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPullObject item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPullObject ShallowCopy()
		{
			return (PPullObject)this.MemberwiseClone();
		}

		public PPullObject DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			// Without resetting Position to 0, read would start after the bytes that write just
			// added.
			ms.Position = 0;

			PPullObject copy = new PPullObject();
			copy.read(ms);

			return copy;
		}
	}
}
