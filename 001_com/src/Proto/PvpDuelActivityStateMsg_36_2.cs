/*
 * Reads the duel activity state under code 9218: a state byte, then the countdown end time as a
 * uint.
 */
using System.IO;

namespace Proto
{
	//活动匹配状态
	public class PvpDuelActivityStateMsg_36_2 : BaseProto
	{
		public byte state;//1:进行中，0:停止
		public uint countdownTime;//倒计时结束时间
		public PvpDuelActivityStateMsg_36_2 () {}

		public static int getCode(){
			return 9218;
		}

		public void read(MemoryStream msdata){
			state = proto_util.readUByte(msdata);
			countdownTime = proto_util.readUInt(msdata);
		}
	}
}
