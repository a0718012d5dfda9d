/*
 * Decodes a code and a ushort count before the PRecruit list. Unlike TaskRecruitMsg_6_14, count
 * comes before the list and no time field follows it.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class TaskRecruitPushMsg_6_16 : BaseProto {

		public ushort code;
		public ushort count;
		public List<PCustomDataType.PRecruit> tasklist;

		public TaskRecruitPushMsg_6_16() {
			tasklist = new List<PCustomDataType.PRecruit>();
		}

		public static int getCode() {
			return 1552;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			count = proto_util.readUShort(msdata);
			PCustomDataType.PRecruit.readLoop(msdata, tasklist);
		}
	}
}
