/*
 * Decodes four scalar fields in declaration order: code, type, taskId, ratio. Moving one read
 * would shift every later field onto the wrong bytes.
 */
using System.IO;

namespace Proto {
	public class TaskLoopInfoMsg_6_11 : BaseProto {

		public ushort code;
		public byte type;
		public uint taskId;
		public ushort ratio;

		public static int getCode() {
			return 1547;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			taskId = proto_util.readUInt(msdata);
			ratio = proto_util.readUShort(msdata);
		}
	}
}
