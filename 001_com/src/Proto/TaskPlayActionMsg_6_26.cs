/*
 * Reads a single ushort code. The 1562 from getCode is 6*256+26.
 */
using System.IO;

namespace Proto {
	public class TaskPlayActionMsg_6_26 : BaseProto {

		public ushort code;

		public static int getCode() {
			return 1562;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
		}
	}
}
