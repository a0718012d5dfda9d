/*
 * Reads a single unsigned short code; it stays zero until read runs.
 */
using System.IO;

namespace Proto
{
	// 55_10 GuildWarReadyMsg
	public class GuildWarReadyMsg_55_10{
		public static int getCode(){
			return 14090;
		}

		public ushort code;//0反馈战斗结果
		public GuildWarReadyMsg_55_10()
		{
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort (msdata);
		}
	}
}
