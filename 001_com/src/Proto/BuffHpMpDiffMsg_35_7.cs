/*
 * Bodyless notice with code 8967, which is 35 × 256 + 7, and read leaves the stream position
 * unchanged.
 */
using System.IO;

namespace Proto
{
	//卡牌的hp和mp的差值
	public class BuffHpMpDiffMsg_35_7 : BaseProto
	{
		public BuffHpMpDiffMsg_35_7 () {}

		public static int getCode(){
			return 8967;
		}

		public void read(MemoryStream msdata){
		}
	}
}
