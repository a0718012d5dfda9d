/*
 * Reads a one-byte type, then PNpcShopGoods.readLoop fills list from the rest of the stream;
 * changing the order would misread both parts.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	//npc ÉÌµêÅäÖÃÐÅÏ¢
	public class GoodsNpcShopInfoMsg_5_18 : BaseProto {

		public static int getCode() {
			return (1298);
		}

		public byte type;
		public List<PCustomDataType.PNpcShopGoods> list = new List<PCustomDataType.PNpcShopGoods>();
		

		public void read(MemoryStream msdata) {
			 type = proto_util.readUByte(msdata);
			PCustomDataType.PNpcShopGoods.readLoop(msdata, this.list);
		}
	}
}
