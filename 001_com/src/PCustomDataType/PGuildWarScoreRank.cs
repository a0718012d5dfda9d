/*
 * Holds one guild-war score ranking entry and moves it to and from a MemoryStream through
 * proto_util. read and write handle the five fields in the same fixed order. readLoop and
 * writeLoop frame a list as a short count followed by that many entries, and DeepCopy reuses the
 * write and read pair to clone by round trip.
 */
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PGuildWarScoreRank : BaseProto
	{
		public PGuildWarScoreRank()
		{
			// Starts name as empty rather than null, so a newly built entry already has a string
			// to write.
			this.name = string.Empty;
		}

		public byte rank;

		public uint guildId;

		public string name;

		public uint score;

		public uint kill;

		public void read(MemoryStream msdata)
		{
			this.rank = proto_util.readUByte(msdata);
			this.guildId = proto_util.readUInt(msdata);
			this.name = proto_util.readString(msdata);
			this.score = proto_util.readUInt(msdata);
			this.kill = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, this.rank);
			proto_util.writeUInt(msdata, this.guildId);
			proto_util.writeString(msdata, this.name);
			proto_util.writeUInt(msdata, this.score);
			proto_util.writeUInt(msdata, this.kill);
		}

		/// <summary>
		/// Appends to p without clearing it: a count of 3 reads three entries back to back, and a
		/// count of zero or below reads none.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PGuildWarScoreRank> p)
		{
			int num = (int)proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PGuildWarScoreRank pGuildWarScoreRank = new PGuildWarScoreRank();
				pGuildWarScoreRank.read(msdata);
				p.Add(pGuildWarScoreRank);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGuildWarScoreRank> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildWarScoreRank current in p)
			{
				current.write(msdata);
			}
		}

		public PGuildWarScoreRank ShallowCopy()
		{
			return (PGuildWarScoreRank)base.MemberwiseClone();
		}

		public PGuildWarScoreRank DeepCopy()
		{
			MemoryStream memoryStream = new MemoryStream();
			this.write(memoryStream);
			// Rewinds to the start so read sees the bytes write just produced; left at the end,
			// read would begin past the data.
			memoryStream.Position = 0L;
			PGuildWarScoreRank pGuildWarScoreRank = new PGuildWarScoreRank();
			pGuildWarScoreRank.read(memoryStream);
			return pGuildWarScoreRank;
		}
	}
}
