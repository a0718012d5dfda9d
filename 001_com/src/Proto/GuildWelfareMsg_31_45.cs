/*
 * Decodes guild welfare state under code 7981. It reads a can-claim flag, then three byte pairs of
 * used count and maximum for gifts, boxes and stock, then a uint salary.
 */
using System.IO;

namespace Proto
{
	//获取福利信息
	public class GuildWelfareMsg_31_45 : BaseProto
	{
		public bool canGetGift;//能否领取每日福利
		public byte giftCount;//已经领取的每日福利
		public byte giftCountMax;//每日的gift最大次数
		public byte boxCount;//已购买宝箱
		public byte boxCountMax;//宝箱的最大数量
		public byte stockCount;//已购股份数
		public byte stockCountMax;//股份数的个数
		public uint salary;//能领取的工资
		public GuildWelfareMsg_31_45 () {}

		public static int getCode(){
			return 7981;
		}

		public void read(MemoryStream msdata){
			canGetGift = proto_util.readBool(msdata);
			// Each count is read just before its maximum, so the pairs sit next to each other in
			// the stream. Because they are bytes, each count and maximum tops out at 255.
			giftCount = proto_util.readUByte(msdata);
			giftCountMax = proto_util.readUByte(msdata);
			boxCount = proto_util.readUByte(msdata);
			boxCountMax = proto_util.readUByte(msdata);
			stockCount = proto_util.readUByte(msdata);
			stockCountMax = proto_util.readUByte(msdata);
			salary = proto_util.readUInt(msdata);
		}
	}
}
