/*
 * Reads a countdown in seconds as one byte, so it cannot exceed 255.
 */
using System.IO;

namespace Proto
{
	// 55_22 GuildWarPrepareQuitFootholdMsg
	public class GuildWarPrepareQuitFootholdMsg_55_22{
		public static int getCode(){
			return 14102;
		}

		public byte time;//倒计时(s)
		public void read(MemoryStream msdata)
		{
			time = proto_util.readUByte (msdata);
		}
	}
}
