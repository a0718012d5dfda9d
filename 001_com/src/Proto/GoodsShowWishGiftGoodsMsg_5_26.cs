/*
 * Reads a ushort code, then PGoodsSimple.readLoop fills list; the same entry type and loop reader
 * also fill the reward list of 5_21.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	//·´²éÓÃ»§³éÈ¡µÄÒÔ¼°ÉæÏÓÕæµÄÀñÆ·
	public class GoodsShowWishGiftGoodsMsg_5_26 : BaseProto {

		public static int getCode() {
			return (1306);
		}

		public ushort code;
		public List<PCustomDataType.PGoodsSimple> list = new List<PCustomDataType.PGoodsSimple>();
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.list);
		}
	}
}
