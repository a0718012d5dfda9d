/*
 * Decodes a per-round guild war record update, where each entry's layout is handled by
 * PGuildWarRecordUpdate.readLoop as it fills info from the stream.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 55 -> 9 帮派战每轮的对战记录更新
	public class GuildWarRecordUpdateMsg_55_9 : BaseProto
	{
		public static int getCode() {return 14089;}

		public List<PGuildWarRecordUpdate> info;
		public GuildWarRecordUpdateMsg_55_9()
		{
			info = new List<PGuildWarRecordUpdate>();
		}

		public void read(MemoryStream msdata)
		{
			PGuildWarRecordUpdate.readLoop(msdata, info);
		}

    }

}
