/*
 * Decodes a single ushort code; 1286 equals 5 * 256 + 6.
 */
using System.IO;

namespace Proto {
	//´©´÷×°±¸
	public class GoodsPutonMsg_5_6 : BaseProto {

		public static int getCode() {
			return (1286);
		}

		public ushort code;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
		}
	}
}
