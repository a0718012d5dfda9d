/*
 * Reads the VIP trial claim reply under code 8195: a ushort result code, then the remaining time
 * as a uint.
 */
using System.IO;

namespace Proto
{
	//领取vip体验
	public class VipGetEnjoyMsg_32_3 : BaseProto
	{
		public ushort code;//0成功 1体验已领取 2已经是vip 3系统错误
		public uint remianTime;//剩余的时间
		public VipGetEnjoyMsg_32_3 () {}

		public static int getCode(){
			return 8195;
		}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			remianTime = proto_util.readUInt(msdata);
		}
	}
}
