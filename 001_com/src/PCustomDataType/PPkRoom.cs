/*
 * Reads and writes an arena room entry and lists of rooms behind a short count. Entries are copied
 * either field by field with MemberwiseClone or through a write-then-read round trip on a
 * temporary MemoryStream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// Arena room entry, laid out as id, name, fightPoint.
	/// </summary>
	[System.Serializable]
	public class PPkRoom : BaseProto
	{
		/// <summary>
		/// id is 32-bit here, unlike the 64-bit ids of PPkPlayer and PPullObject.
		/// </summary>
		public System.UInt32 id;
		public System.String name;
		public System.UInt64 fightPoint;

		public PPkRoom()
		{
			name = string.Empty;
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			fightPoint = proto_util.readULong(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeULong(msdata, fightPoint);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPkRoom> p)
		{
			// Because name varies in length, each room must be read in full before the next one.
			// Rooms are appended to p in stream order.
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPkRoom instance = new PPkRoom();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPkRoom> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPkRoom item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPkRoom ShallowCopy()
		{
			return (PPkRoom)this.MemberwiseClone();
		}

		public PPkRoom DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPkRoom copy = new PPkRoom();
			copy.read(ms);

			return copy;
		}
	}
}
