/*
 * Reads the VIP reward claim reply under code 8194: a ushort result code, then a vip byte.
 */
using System.IO;

namespace Proto
{
	//领取vip奖励
	public class VipGetRewardMsg_32_2 : BaseProto
	{
		public ushort code;//0成功 1此vip已经领取
		public byte vip;//vip奖励
		public VipGetRewardMsg_32_2 () {}

		public static int getCode(){
			return 8194;
		}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			vip = proto_util.readUByte(msdata);
		}
	}
}
