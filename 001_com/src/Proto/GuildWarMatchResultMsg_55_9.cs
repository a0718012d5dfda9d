/*
 * Holds only a list of match results. The constructor creates it empty, and
 * PGuildWarMatchResult.readLoop fills it from the stream.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	// 55_9 GuildWarMatchResultMsg
	public class GuildWarMatchResultMsg_55_9{
		public static int getCode(){
			return 14089;
		}

		public List<PCustomDataType.PGuildWarMatchResult> info;
		public GuildWarMatchResultMsg_55_9()
		{
			info = new List<PCustomDataType.PGuildWarMatchResult>();
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarMatchResult.readLoop (msdata, info);
		}
	}
}
