/*
 * Reads a uint price first, then PRecycleItem.readLoop fills list with entries, so price must come
 * before the list in the stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	//±³°ü»ØÊÕ
	public class GoodsRecycleInfoMsg_5_13 : BaseProto {

		public static int getCode() {
			return (1293);
		}

		public uint price;
		public List<PCustomDataType.PRecycleItem> list = new List<PCustomDataType.PRecycleItem>();
		

		public void read(MemoryStream msdata) {
			 price = proto_util.readUInt(msdata);
			PCustomDataType.PRecycleItem.readLoop(msdata, this.list);
		}
	}
}
