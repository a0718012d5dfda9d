/*
 * Reads and writes an arena player entry and reads or writes lists of players behind a short
 * count. The entry holds id, name, level and job, then the weapon, fashion and wing values, then
 * fightPoint and win. DeepCopy rebuilds the entry through write and read over a temporary
 * MemoryStream, so it relies on the two methods matching.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// Arena player entry. The name is variable in length, so the offset of every field after it
	/// depends on that string.
	/// </summary>
	[System.Serializable]
	public class PPkPlayer : BaseProto
	{
		public System.UInt64 id;
		public System.String name;
		public System.UInt16 lvl;
		public System.Byte job;
		public System.UInt32 weapon;
		public System.UInt32 fashion;
		public System.UInt32 wing;
		/// <summary>
		/// fightPoint is 64-bit, unlike win and the three appearance values, which are 32-bit.
		/// </summary>
		public System.UInt64 fightPoint;
		public System.UInt32 win;

		public PPkPlayer()
		{
			// name starts empty, so an entry built here and written at once sends an empty string.
			name = string.Empty;
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			id = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			lvl = proto_util.readUShort(msdata);
			job = proto_util.readUByte(msdata);
			weapon = proto_util.readUInt(msdata);
			fashion = proto_util.readUInt(msdata);
			wing = proto_util.readUInt(msdata);
			fightPoint = proto_util.readULong(msdata);
			win = proto_util.readUInt(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUInt(msdata, weapon);
			proto_util.writeUInt(msdata, fashion);
			proto_util.writeUInt(msdata, wing);
			proto_util.writeULong(msdata, fightPoint);
			proto_util.writeUInt(msdata, win);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPkPlayer> p)
		{
			// num is the signed short prefix written by writeLoop. Each player read is appended to
			// p.
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPkPlayer instance = new PPkPlayer();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPkPlayer> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPkPlayer item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPkPlayer ShallowCopy()
		{
			return (PPkPlayer)this.MemberwiseClone();
		}

		public PPkPlayer DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPkPlayer copy = new PPkPlayer();
			copy.read(ms);

			return copy;
		}
	}
}
