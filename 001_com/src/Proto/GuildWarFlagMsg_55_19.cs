/*
 * Reads one boolean delivery result; flag stays false until read runs.
 */
using System.IO;

namespace Proto
{
	// 55_19 GuildWarFlagMsg
	public class GuildWarFlagMsg_55_19{
		public static int getCode(){
			return 14099;
		}

		public bool flag;//是否运送成功
		public void read(MemoryStream msdata)
		{
			flag = proto_util.readBool (msdata);
		}
	}
}
