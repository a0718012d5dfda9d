/*
 * Reads a one-byte team count, which its type limits to 0 through 255.
 */
using System.IO;

namespace Proto
{
	// 55_13 GuildWarEnterNumMsg
	public class GuildWarEnterNumMsg_55_13:BaseProto{
		public static int getCode(){
			return 14093;
		}

		public byte num;//队伍数
		public GuildWarEnterNumMsg_55_13()
		{
		}

		public void read(MemoryStream msdata)
		{
			num = proto_util.readUByte (msdata);
		}
	}
}
