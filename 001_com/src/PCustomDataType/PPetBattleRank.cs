/*
 * Carries one ranking row for pet battles and converts it to and from bytes with proto_util, with
 * read and write using the same six-field order. Lists are framed by a short count, and DeepCopy
 * clones by writing into a scratch stream and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// Ranking row for pet battles. Its wire layout is rank, roleId, name, servId, score, kill.
	/// This class has no BaseProto base, unlike most records here.
	/// </summary>
	[System.Serializable]
	public class PPetBattleRank
	{
		public System.UInt16 rank;
		public System.UInt64 roleId;
		public System.String name;
		public System.UInt16 servId;
		public System.UInt32 score;
		public System.UInt32 kill;

		public PPetBattleRank()
		{
			name = string.Empty;
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			rank = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			servId = proto_util.readUShort(msdata);
			score = proto_util.readUInt(msdata);
			kill = proto_util.readUInt(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, rank);
			proto_util.writeULong(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, servId);
			proto_util.writeUInt(msdata, score);
			proto_util.writeUInt(msdata, kill);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPetBattleRank> p)
		{
			// num is a short; the loop appends that many rows to p and reads nothing when it is
			// zero or negative.
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPetBattleRank instance = new PPetBattleRank();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPetBattleRank> p)
		{
			// Because of the Int16 cast, counts above 32767 do not survive the trip.
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPetBattleRank item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPetBattleRank ShallowCopy()
		{
			// All fields are value types or immutable strings, so the shallow clone is already
			// independent of the original.
			return (PPetBattleRank)this.MemberwiseClone();
		}

		public PPetBattleRank DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPetBattleRank copy = new PPetBattleRank();
			copy.read(ms);

			return copy;
		}
	}
}
