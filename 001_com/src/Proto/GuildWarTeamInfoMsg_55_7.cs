/*
 * Decodes the participating guild teams, where a one-byte sum comes before the entry sequence that
 * PGuildWarTeamInfo.readLoop decodes into info.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 55 -> 7 帮派队伍信息
	//参战队伍
	public class GuildWarTeamInfoMsg_55_7 
	{
		public static int getCode() {return 14087;}

		public byte sum;
		public List<PGuildWarTeamInfo> info;
		public GuildWarTeamInfoMsg_55_7()
		{
			info = new List<PGuildWarTeamInfo>();
		}

		public void read(MemoryStream msdata)
		{
			sum = proto_util.readUByte(msdata);
			PGuildWarTeamInfo.readLoop(msdata, info);
		}

    }

}
