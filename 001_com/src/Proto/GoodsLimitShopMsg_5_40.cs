/*
 * Has no scalar fields, so read passes the stream straight to PLimitShop.readLoop, which fills
 * list with PLimitShop entries.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	//ÏÞÊ±ÉÌ³ÇÎïÆ·ÐÅÏ¢
	public class GoodsLimitShopMsg_5_40 : BaseProto {

		public static int getCode() {
			return (1320);
		}

		public List<PCustomDataType.PLimitShop> list = new List<PCustomDataType.PLimitShop>();
		

		public void read(MemoryStream msdata) {
			PCustomDataType.PLimitShop.readLoop(msdata, this.list);
		}
	}
}
