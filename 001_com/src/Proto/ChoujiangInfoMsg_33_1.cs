/*
 * Decodes the draw info reply under code 8449. It holds free-draw counts and cooldowns for gold,
 * diamond and sprite coin, a discount deadline and a soul or seal cooldown. All fields are
 * fixed-width and read in declaration order.
 */
using System.IO;

namespace Proto
{
	//抽奖信息返回
	public class ChoujiangInfoMsg_33_1 : BaseProto
	{
		public ushort goldFreeTimes;//黄金免费剩余次数
		public uint goldFreeCd;//黄金免费cd
		public uint diamFreeCd;//钻石免费cd
		public ushort elfFreeTimes;//精灵币免费剩余次数
		public uint elfFreeCd;//精灵币免费cd
		public uint diamDiscountsDeadline;//钻石打折截止时间
		public uint imprintFreeCd;//命魂/圣印 单抽免费刷新cd
		public ChoujiangInfoMsg_33_1 () {}

		public static int getCode(){
			return 8449;
		}

		public void read(MemoryStream msdata){
			// The reads switch between ushort and uint. goldFreeTimes and elfFreeTimes are ushort,
			// so changing either type would shift every field read after it.
			goldFreeTimes = proto_util.readUShort(msdata);
			goldFreeCd = proto_util.readUInt(msdata);
			diamFreeCd = proto_util.readUInt(msdata);
			elfFreeTimes = proto_util.readUShort(msdata);
			elfFreeCd = proto_util.readUInt(msdata);
			diamDiscountsDeadline = proto_util.readUInt(msdata);
			imprintFreeCd = proto_util.readUInt(msdata);
		}
	}
}
