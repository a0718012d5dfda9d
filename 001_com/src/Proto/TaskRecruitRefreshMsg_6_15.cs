/*
 * Decodes a code and a PRecruit list, which PRecruit.readLoop fills into the list the constructor
 * allocates. tasklist is therefore non-null right after construction.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class TaskRecruitRefreshMsg_6_15 : BaseProto {

		public ushort code;
		public List<PCustomDataType.PRecruit> tasklist;

		public TaskRecruitRefreshMsg_6_15() {
			tasklist = new List<PCustomDataType.PRecruit>();
		}

		public static int getCode() {
			return 1551;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			PCustomDataType.PRecruit.readLoop(msdata, tasklist);
		}
	}
}
