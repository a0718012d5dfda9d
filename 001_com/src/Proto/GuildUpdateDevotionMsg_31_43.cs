/*
 * Reads one uint devotion total under code 7979, which is 31 × 256 + 43.
 */
using System.IO;

namespace Proto
{
	//更新紫晶石贡献
	public class GuildUpdateDevotionMsg_31_43
	{
		public uint devotion;//紫晶石总贡献值
		public GuildUpdateDevotionMsg_31_43 () {}

		public static int getCode(){
			return 7979;
		}

		public void read(MemoryStream msdata){
			devotion = proto_util.readUInt(msdata);
		}
	}
}
