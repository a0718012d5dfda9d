/*
 * Decodes only a list of uint goods ids, which readLoopUInt fills into the list created with the
 * object.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	//µÀ¾ßÊ§Ð§ÌáÊ¾
	public class GoodsExpireUseTipsMsg_5_35 : BaseProto {

		public static int getCode() {
			return (1315);
		}

		public List<uint> goodsId = new List<uint>();
		

		public void read(MemoryStream msdata) {
			 proto_util.readLoopUInt(msdata, this.goodsId);
		}
	}
}
