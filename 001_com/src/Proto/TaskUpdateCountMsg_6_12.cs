/*
 * Decodes three scalars in order: byte state, byte type, ushort count. There is no leading code
 * field.
 */
using System.IO;

namespace Proto {
	public class TaskUpdateCountMsg_6_12 : BaseProto {

		public byte state;
		public byte type;
		public ushort count;

		public static int getCode() {
			return 1548;
		}

		public void read(MemoryStream msdata) {
			state = proto_util.readUByte(msdata);
			type = proto_util.readUByte(msdata);
			count = proto_util.readUShort(msdata);
		}
	}
}
