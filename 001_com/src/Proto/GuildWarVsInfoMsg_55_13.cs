/*
 * Decodes a round's guild matchups: a one-byte round number first, then the matchup sequence that
 * PGuildWarVsInfo.readLoop decodes into info.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 55 -> 13 帮派对战信息
	public class GuildWarVsInfoMsg_55_13 
	{
		public static int getCode() {return 14093;}

		//第几轮
		public byte round;
		public List<PGuildWarVsInfo> info;
		public GuildWarVsInfoMsg_55_13()
		{
			info = new List<PGuildWarVsInfo>();
		}

		public void read(MemoryStream msdata)
		{
			round = proto_util.readUByte(msdata);
			PGuildWarVsInfo.readLoop(msdata, info);
		}

    }

}
