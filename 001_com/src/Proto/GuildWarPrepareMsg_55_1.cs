/*
 * Reads a type byte, then the countdown. Time is read whatever value type holds, so both values
 * always come in this order.
 */
using System.IO;

namespace Proto
{
	// 55_1 GuildWarPrepareMsg
	public class GuildWarPrepareMsg_55_1{
		public static int getCode(){
			return 14081;
		}

		public byte type;//0已报名;1通知进入赛场
		public ushort time;//倒计时(type=1才有), 单位:秒
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte (msdata);
			time = proto_util.readUShort (msdata);
		}
	}
}
