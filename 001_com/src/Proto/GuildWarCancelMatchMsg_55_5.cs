/*
 * Reads one unsigned short failure code for a cancel request; the constructor leaves it at zero.
 */
using System.IO;

namespace Proto
{
	// 55_5 GuildWarCancelMatchMsg
	public class GuildWarCancelMatchMsg_55_5:BaseProto{
		public static int getCode(){
			return 14085;
		}

		public ushort code;//操作失败的原因
		public GuildWarCancelMatchMsg_55_5()
		{
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort (msdata);
		}
	}
}
