/*
 * Reads the same rank list layout as GuildWarRankMsg_55_14, through PGuildWarRank.readLoop, into a
 * list the constructor creates empty.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	// 55_18 GuildWarRankMsg
	public class GuildWarRankMsg_55_18{
		public static int getCode(){
			return 14098;
		}

		public List<PCustomDataType.PGuildWarRank> info;
		public GuildWarRankMsg_55_18()
		{
			info = new List<PCustomDataType.PGuildWarRank>();
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarRank.readLoop (msdata, info);
		}
	}
}
