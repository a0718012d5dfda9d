/*
 * Reads a single uint score under code 8454, which is 33 × 256 + 6.
 */
using System.IO;

namespace Proto
{
	//抽奖的积分
	public class ChoujiangScoreMsg_33_6 : BaseProto
	{
		public uint score;//积分
		public ChoujiangScoreMsg_33_6 () {}

		public static int getCode(){
			return 8454;
		}

		public void read(MemoryStream msdata){
			score = proto_util.readUInt(msdata);
		}
	}
}
