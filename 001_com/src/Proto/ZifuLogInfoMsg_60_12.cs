/*
 * Decodes three bytes, type, page and pageSum, then a PZifuLog list read into info. Because page
 * and pageSum are bytes, each is limited to 0 to 255.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class ZifuLogInfoMsg_60_12 {

		public byte type;
		public byte page;
		public byte pageSum;
		public List<PCustomDataType.PZifuLog> info;

		public ZifuLogInfoMsg_60_12() {
			info = new List<PCustomDataType.PZifuLog>();
		}

		public static int getCode() {
			return 15372;
		}

		public void read(MemoryStream msdata) {
			type = proto_util.readUByte(msdata);
			page = proto_util.readUByte(msdata);
			pageSum = proto_util.readUByte(msdata);
			PCustomDataType.PZifuLog.readLoop(msdata, info);
		}
	}
}
