/*
 * Decodes a message whose only payload is a single uint taskId.
 */
using System.IO;

namespace Proto {
	public class TaskLastMainIdMsg_6_7 : BaseProto {

		public uint taskId;

		public static int getCode() {
			return 1543;
		}

		public void read(MemoryStream msdata) {
			taskId = proto_util.readUInt(msdata);
		}
	}
}
