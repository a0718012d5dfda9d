/*
 * Decodes the exchange reply under code 8456: a result code, then a goods id and a quantity, read
 * in field order.
 */
using System.IO;

namespace Proto
{
	//兑换申请
	public class ChoujiangExchangeMsg_33_8 : BaseProto
	{
		public ushort code;//0：成功 1：竞猜积分不足 2：库存不足 3.服务器出现错误
		public uint goodsId;//商品唯一id
		public uint num;//数量
		public ChoujiangExchangeMsg_33_8 () {}

		public static int getCode(){
			return 8456;
		}

		public void read(MemoryStream msdata){
			// code is read first, so a caller can branch on it before using goodsId and num.
			code = proto_util.readUShort(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}
	}
}
