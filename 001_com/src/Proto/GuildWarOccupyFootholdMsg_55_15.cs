/*
 * Reads a single unsigned short status code; with no constructor, it starts at zero.
 */
using System.IO;

namespace Proto
{
	// 55_15 GuildWarOccupyFootholdMsg
	public class GuildWarOccupyFootholdMsg_55_15{
		public static int getCode(){
			return 14095;
		}

		public ushort code;//0表示抢占成功
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort (msdata);
		}
	}
}
