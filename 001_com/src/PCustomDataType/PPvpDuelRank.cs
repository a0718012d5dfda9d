/*
 * Holds one ranking entry and serialises it field by field, with read consuming the same sequence
 * that write produces: rank, roldId, name, vip, winTimes, score. The list helpers put a signed
 * 16-bit count before the entries, and DeepCopy round-trips the entry through a scratch stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PPvpDuelRank : BaseProto
	{
		public System.UInt16 rank;
		public System.UInt64 roldId;
		public System.String name;
		public System.Byte vip;
		public System.UInt16 winTimes;
		public System.UInt32 score;

		public PPvpDuelRank()
		{
			// A new instance starts with an empty name rather than null, so writing it straight
			// after construction passes a non-null string to writeString.
			name = string.Empty;
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			rank = proto_util.readUShort(msdata);
			roldId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			vip = proto_util.readUByte(msdata);
			winTimes = proto_util.readUShort(msdata);
			score = proto_util.readUInt(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, rank);
			proto_util.writeULong(msdata, roldId);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeUShort(msdata, winTimes);
			proto_util.writeUInt(msdata, score);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPvpDuelRank> p)
		{
			// The count is read as signed, so zero or a negative value adds nothing; entries are
			// appended to p without clearing it.
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPvpDuelRank instance = new PPvpDuelRank();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPvpDuelRank> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPvpDuelRank item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPvpDuelRank ShallowCopy()
		{
			return (PPvpDuelRank)this.MemberwiseClone();
		}

		public PPvpDuelRank DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPvpDuelRank copy = new PPvpDuelRank();
			copy.read(ms);

			return copy;
		}
	}
}
