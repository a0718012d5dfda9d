/*
 * Reads one unsigned short holding the player's score; it stays zero until read runs.
 */
using System.IO;

namespace Proto
{
	// 55_20 GuildWarKillTipsMsg
	public class GuildWarKillTipsMsg_55_20:BaseProto{
		public static int getCode(){
			return 14100;
		}

		public ushort score;//我的积分
		public GuildWarKillTipsMsg_55_20()
		{
		}

		public void read(MemoryStream msdata)
		{
			score = proto_util.readUShort (msdata);
		}
	}
}
