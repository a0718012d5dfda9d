/*
 * Decodes a code, a PRecruit list, a ushort count and a uint time. count and time come after the
 * list, so their values depend on readLoop reading exactly the list's bytes.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class TaskRecruitMsg_6_14 : BaseProto {

		public ushort code;
		public List<PCustomDataType.PRecruit> tasklist;
		public ushort count;
		public uint time;

		public TaskRecruitMsg_6_14() {
			tasklist = new List<PCustomDataType.PRecruit>();
		}

		public static int getCode() {
			return 1550;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			PCustomDataType.PRecruit.readLoop(msdata, tasklist);
			count = proto_util.readUShort(msdata);
			time = proto_util.readUInt(msdata);
		}
	}
}
