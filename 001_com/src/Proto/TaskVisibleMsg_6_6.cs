/*
 * Decodes only a list of uint ids through proto_util.readLoopUInt, the same list shape that
 * TaskInfoMsg_6_1 reads last.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class TaskVisibleMsg_6_6 : BaseProto {

		public List<uint> visible;

		public TaskVisibleMsg_6_6() {
			visible = new List<uint>();
		}

		public static int getCode() {
			return 1542;
		}

		public void read(MemoryStream msdata) {
			proto_util.readLoopUInt(msdata, visible);
		}
	}
}
