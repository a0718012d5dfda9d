/*
 * Decodes a task message into public fields, reading a ushort code, a uint nextId, a list of
 * PTaskDoing entries and a list of uint ids, in that order.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class TaskInfoMsg_6_1 : BaseProto {

		public ushort code;
		public uint nextId;
		public List<PCustomDataType.PTaskDoing> taskDoing;
		public List<uint> visible;

		public TaskInfoMsg_6_1() {
			taskDoing = new List<PCustomDataType.PTaskDoing>();
			visible = new List<uint>();
		}

		public static int getCode() {
			// 1537 is 6*256+1, the same two numbers as the class name suffix.
			return 1537;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			nextId = proto_util.readUInt(msdata);
			PCustomDataType.PTaskDoing.readLoop(msdata, taskDoing);
			proto_util.readLoopUInt(msdata, visible);
		}
	}
}
