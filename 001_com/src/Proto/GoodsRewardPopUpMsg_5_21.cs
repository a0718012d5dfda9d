/*
 * Reads a ushort type, then PGoodsSimple.readLoop fills reward; here type is a ushort, unlike the
 * byte type fields in the other messages.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	//ÐÇÇúÐøÉ¨µÈÓÃ
	public class GoodsRewardPopUpMsg_5_21 : BaseProto {

		public static int getCode() {
			return (1301);
		}

		public ushort type;
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		

		public void read(MemoryStream msdata) {
			 type = proto_util.readUShort(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}
}
