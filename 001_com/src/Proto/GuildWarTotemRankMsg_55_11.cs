/*
 * Decodes the totem ranking as one sequence of PGuildWarTotemRank entries, the same entry type and
 * reader used inside the guild war result message.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 55 -> 11 图腾排名
	public class GuildWarTotemRankMsg_55_11 : BaseProto
	{
		public static int getCode() {return 14091;}

		public List<PGuildWarTotemRank> list;
		public GuildWarTotemRankMsg_55_11()
		{
			list = new List<PGuildWarTotemRank>();
		}

		public void read(MemoryStream msdata)
		{
			PGuildWarTotemRank.readLoop(msdata, list);
		}

    }

}
