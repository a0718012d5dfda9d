/*
 * Decodes one ushort code; getCode returns 1295, which equals 5 * 256 + 15.
 */
using System.IO;

namespace Proto {
	//ÖÆ×÷»ØÊÕÉ¸Ñ¡
	public class GoodsRefreshRecycleMsg_5_15 : BaseProto {

		public static int getCode() {
			return (1295);
		}

		public ushort code;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
		}
	}
}
