/*
 * Decodes a ushort code, then a byte state. getCode returns 15364, which is 60*256+4.
 */
using System.IO;

namespace Proto {
	public class ZifuFinishRefineMsg_60_4 {

		public ushort code;
		public byte state;

		public static int getCode() {
			return 15364;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			state = proto_util.readUByte(msdata);
		}
	}
}
