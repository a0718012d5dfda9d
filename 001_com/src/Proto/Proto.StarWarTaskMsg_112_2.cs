/*
 * Decodes a message whose body is a list of PStarWarTask entries. getCode returns 28674, which is
 * 112 × 256 + 2.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
	public class StarWarTaskMsg_112_2 : BaseProto {
		public List<PCustomDataType.PStarWarTask> list = new List<PCustomDataType.PStarWarTask>();
		public StarWarTaskMsg_112_2() {
		}
		public static int getCode() {
			return 28674;
		}
		public void read(MemoryStream msdata) {
			PCustomDataType.PStarWarTask.readLoop(msdata, list);
		}
	} // end of class StarWarTaskMsg_112_2
} // end of Proto
