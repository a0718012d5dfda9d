/*
 * Reads one ushort result under code 9222 (36 × 256 + 6). Only the value 1 is described.
 */
using System.IO;

namespace Proto
{
	//取消匹配
	public class PvpDuelCancelMatchMsg_36_6 : BaseProto
	{
		public ushort code;//1匹配已停止
		public PvpDuelCancelMatchMsg_36_6 () {}

		public static int getCode(){
			return 9222;
		}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
