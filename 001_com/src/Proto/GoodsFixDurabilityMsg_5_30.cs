/*
 * Decodes one ushort code; the 1310 from getCode equals 5 * 256 + 30.
 */
using System.IO;

namespace Proto {
	//ÈÙÒ«ì¸³â
	public class GoodsFixDurabilityMsg_5_30 : BaseProto {

		public static int getCode() {
			return (1310);
		}

		public ushort code;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
		}
	}
}
