/*
 * Decodes a ushort code followed by a one-byte type, reading those two fields in that order.
 */
using System.IO;

namespace Proto {
	public class TaskRandomRatioMsg_6_13 : BaseProto {

		public ushort code;
		public byte type;

		public static int getCode() {
			return 1549;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
		}
	}
}
