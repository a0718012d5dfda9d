/*
 * Reads both guilds' names and scores, then the foothold list. The order is fixed: own name, own
 * score, enemy name, enemy score, then the foothold entries.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	// 55_14 GuildWarFootholdMsg
	public class GuildWarFootholdMsg_55_14{
		public static int getCode(){
			return 14094;
		}

		public string myGuildName;//我方工会名称
		public uint myGuildScore;//我方工会积分
		public string youGuildName;//敌方工会名称
		public uint youGuildScore;//敌方工会积分
		public List<PCustomDataType.PGuildWarFoothold> info;//据点信息
		/// <summary>
		/// Both names start empty and the list exists before read fills it.
		/// </summary>
		public GuildWarFootholdMsg_55_14()
		{
			myGuildName = string.Empty;
			youGuildName = string.Empty;
			info = new List<PCustomDataType.PGuildWarFoothold>();
		}

		public void read(MemoryStream msdata)
		{
			myGuildName = proto_util.readString (msdata);
			myGuildScore = proto_util.readUInt (msdata);
			youGuildName = proto_util.readString (msdata);
			youGuildScore = proto_util.readUInt (msdata);
			PCustomDataType.PGuildWarFoothold.readLoop (msdata, info);
		}
	}
}
