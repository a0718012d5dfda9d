/*
 * Reads one boolean result; flag stays false until read runs.
 */
using System.IO;

namespace Proto
{
	// 55_15 GuildWarFlagMsg
	public class GuildWarFlagMsg_55_15{
		public static int getCode(){
			return 14095;
		}

		public bool flag;//是否赢得旗子
		public void read(MemoryStream msdata)
		{
			flag = proto_util.readBool (msdata);
		}
	}
}
