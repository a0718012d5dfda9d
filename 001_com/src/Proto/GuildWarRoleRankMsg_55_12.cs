/*
 * Decodes the guild war personal ranking, whose whole body is one sequence that
 * PGuildWarRoleRank.readLoop decodes entry by entry into list.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 55 -> 12 帮派战个人排行
	public class GuildWarRoleRankMsg_55_12 : BaseProto
	{
		public static int getCode() {return 14092;}

		public List<PGuildWarRoleRank> list;
		public GuildWarRoleRankMsg_55_12()
		{
			list = new List<PGuildWarRoleRank>();
		}

		public void read(MemoryStream msdata)
		{
			PGuildWarRoleRank.readLoop(msdata, list);
		}

    }

}
