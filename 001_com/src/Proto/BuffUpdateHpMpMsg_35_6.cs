/*
 * Bodyless notice with code 8966 (35 × 256 + 6), and read consumes nothing from the stream.
 */
using System.IO;

namespace Proto
{
	//战斗中切换场景更新buff hpmp
	public class BuffUpdateHpMpMsg_35_6 : BaseProto
	{
		public BuffUpdateHpMpMsg_35_6 () {}

		public static int getCode(){
			return 8966;
		}

		public void read(MemoryStream msdata){
		}
	}
}
