/*
 * Decodes a ushort code, then a list of PRecruit entries that PRecruit.readLoop puts into the list
 * the constructor allocated, and then a uint time.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class TaskRecruitListPushMsg_6_17 : BaseProto {

		public ushort code;
		public List<PCustomDataType.PRecruit> tasklist;
		public uint time;

		public TaskRecruitListPushMsg_6_17() {
			tasklist = new List<PCustomDataType.PRecruit>();
		}

		public static int getCode() {
			return 1553;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			PCustomDataType.PRecruit.readLoop(msdata, tasklist);
			// time comes after the list, so it is read correctly only once readLoop has used up
			// every entry.
			time = proto_util.readUInt(msdata);
		}
	}
}
