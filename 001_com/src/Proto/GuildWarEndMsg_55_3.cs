/*
 * Reads a single outcome byte; with no constructor, type stays zero until read runs.
 */
using System.IO;

namespace Proto
{
	// 55_3 GuildWarEndMsg
	public class GuildWarEndMsg_55_3{
		public static int getCode(){
			return 14083;
		}

		public byte type;//0胜利;1失败;2平局
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte (msdata);
		}
	}
}
