/*
 * Holds a rank list. The constructor creates it empty, and PGuildWarRank.readLoop fills it from
 * the stream.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	// 55_14 GuildWarRankMsg
	public class GuildWarRankMsg_55_14:BaseProto{
		public static int getCode(){
			return 14094;
		}

		public List<PCustomDataType.PGuildWarRank> info;
		public GuildWarRankMsg_55_14()
		{
			info = new List<PCustomDataType.PGuildWarRank>();
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarRank.readLoop (msdata, info);
		}
	}
}
