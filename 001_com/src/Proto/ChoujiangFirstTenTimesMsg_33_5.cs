/*
 * Reads one state byte under code 8453 (33 × 256 + 5). The field's comment lists the values 0, 1
 * and 2.
 */
using System.IO;

namespace Proto
{
	//是否要改变抽卡状态
	public class ChoujiangFirstTenTimesMsg_33_5 : BaseProto
	{
		public byte state;//0无状态 1开始 2跳过
		public ChoujiangFirstTenTimesMsg_33_5 () {}

		public static int getCode(){
			return 8453;
		}

		public void read(MemoryStream msdata){
			state = proto_util.readUByte(msdata);
		}
	}
}
