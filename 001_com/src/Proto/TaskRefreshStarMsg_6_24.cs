/*
 * Decodes a ushort code, a uint taskId and a uint star value, read from the stream in that order.
 */
using System.IO;

namespace Proto {
	public class TaskRefreshStarMsg_6_24 : BaseProto {

		public ushort code;
		public uint taskId;
		public uint star;

		public static int getCode() {
			return 1560;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			taskId = proto_util.readUInt(msdata);
			star = proto_util.readUInt(msdata);
		}
	}
}
