/*
 * Bodyless notice with code 8964 (35 × 256 + 4), and read takes no bytes from the stream.
 */
using System.IO;

namespace Proto
{
	//布阵buff移除通知
	public class BuffRemoveMsg_35_4 : BaseProto
	{
		public BuffRemoveMsg_35_4 () {}

		public static int getCode(){
			return 8964;
		}

		public void read(MemoryStream msdata){
		}
	}
}
