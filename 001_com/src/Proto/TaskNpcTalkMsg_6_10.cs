/*
 * Decodes a reply whose whole payload is one ushort code field.
 */
using System.IO;

namespace Proto {
	public class TaskNpcTalkMsg_6_10 : BaseProto {

		public ushort code;

		public static int getCode() {
			return 1546;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
		}
	}
}
