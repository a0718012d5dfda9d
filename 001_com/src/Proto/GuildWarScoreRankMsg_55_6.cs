/*
 * Decodes one page of the guild war score ranking: the own guild's rank, score and kill count, two
 * paging bytes, then the ranked entries.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 55 -> 6 积分排名
	public class GuildWarScoreRankMsg_55_6 : BaseProto
	{
		public static int getCode() {return 14086;}

		public byte guildPos;
		public uint guildScore;
		public uint guildKill;
		public byte page;
		public byte sum;
		public List<PGuildWarScoreRank> info;
		public GuildWarScoreRankMsg_55_6()
		{
			info = new List<PGuildWarScoreRank>();
		}

		public void read(MemoryStream msdata)
		{
			// An 11-byte header (1 + 4 + 4 + 1 + 1) comes before the entry list, and it must be
			// read in the same order the sender writes it.
			guildPos = proto_util.readUByte(msdata);
			guildScore = proto_util.readUInt(msdata);
			guildKill = proto_util.readUInt(msdata);
			page = proto_util.readUByte(msdata);
			sum = proto_util.readUByte(msdata);
			PGuildWarScoreRank.readLoop(msdata, info);
		}

    }

}
