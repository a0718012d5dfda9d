/*
 * Decodes a message whose only content is a list of PTaskCount entries. No code field comes before
 * it, so the list starts the payload.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class TaskTaskCountMsg_6_9 : BaseProto {

		public List<PCustomDataType.PTaskCount> list;

		public TaskTaskCountMsg_6_9() {
			list = new List<PCustomDataType.PTaskCount>();
		}

		public static int getCode() {
			return 1545;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PTaskCount.readLoop(msdata, list);
		}
	}
}
