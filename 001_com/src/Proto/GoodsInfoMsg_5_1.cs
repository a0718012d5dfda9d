/*
 * Reads a one-byte repos value, then lets PGoods.readLoop fill goodsInfo with PGoods entries; the
 * byte has to come first to match the stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	//±³°üÎïÆ·ÐÅÏ¢
	public class GoodsInfoMsg_5_1 : BaseProto {

		public static int getCode() {
			return (1281);
		}

		public byte repos;
		public List<PCustomDataType.PGoods> goodsInfo = new List<PCustomDataType.PGoods>();
		

		public void read(MemoryStream msdata) {
			 repos = proto_util.readUByte(msdata);
			PCustomDataType.PGoods.readLoop(msdata, this.goodsInfo);
		}
	}
}
