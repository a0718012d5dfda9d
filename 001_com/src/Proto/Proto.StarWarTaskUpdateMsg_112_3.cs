/*
 * Decodes the same layout as StarWarTaskMsg_112_2, a list of PStarWarTask entries, and differs
 * only in getCode, which returns 28675.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
	public class StarWarTaskUpdateMsg_112_3 : BaseProto {
		public List<PCustomDataType.PStarWarTask> list = new List<PCustomDataType.PStarWarTask>();
		public StarWarTaskUpdateMsg_112_3() {
		}
		public static int getCode() {
			return 28675;
		}
		public void read(MemoryStream msdata) {
			PCustomDataType.PStarWarTask.readLoop(msdata, list);
		}
	} // end of class StarWarTaskUpdateMsg_112_3
} // end of Proto
