/*
 * Reads a guild name, then a personal score. The name starts empty, so it is not null before read
 * runs.
 */
using System.IO;

namespace Proto
{
	// 55_18 GuildWarBossDieMsg
	public class GuildWarBossDieMsg_55_18:BaseProto{
		public static int getCode(){
			return 14098;
		}

		public string guildName;//击杀boss的公会名称
		public ushort score;//我的个人积分
		public GuildWarBossDieMsg_55_18()
		{
			guildName = string.Empty;
		}

		public void read(MemoryStream msdata)
		{
			guildName = proto_util.readString (msdata);
			score = proto_util.readUShort (msdata);
		}
	}
}
