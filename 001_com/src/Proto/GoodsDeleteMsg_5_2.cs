/*
 * Decodes two single-byte fields, then hands id to readLoopUInt to fill; id is created when the
 * object is built so that call has a list to fill.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	//É¾³ý±³°üÎïÆ·
	public class GoodsDeleteMsg_5_2 : BaseProto {

		public static int getCode() {
			return (1282);
		}

		public byte repos;
		public byte set;
		public List<uint> id = new List<uint>();
		

		public void read(MemoryStream msdata) {
			 repos = proto_util.readUByte(msdata);
			 set = proto_util.readUByte(msdata);
			 proto_util.readLoopUInt(msdata, this.id);
		}
	}
}
