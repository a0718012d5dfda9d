/*
 * Reads a single unsigned short quit result code, which stays zero until read runs.
 */
using System.IO;

namespace Proto
{
	// 55_21 GuildWarQuitFootholdMsg
	public class GuildWarQuitFootholdMsg_55_21{
		public static int getCode(){
			return 14101;
		}

		public ushort code;//0退出成功;>0已在约战赛场得积分,不能退出据点
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort (msdata);
		}
	}
}
