/*
 * Carries no fields; its code is the whole message, and read consumes nothing.
 */
using System.IO;

namespace Proto
{
	// 55_17 GuildWarBossBornMsg
	public class GuildWarBossBornMsg_55_17:BaseProto{
		public static int getCode(){
			return 14097;
		}

		public GuildWarBossBornMsg_55_17()
		{
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
