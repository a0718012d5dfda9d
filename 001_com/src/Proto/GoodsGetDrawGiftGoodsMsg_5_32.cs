/*
 * Decodes one ushort code under the value 1312, which is 5 * 256 + 32.
 */
using System.IO;

namespace Proto {
	//»ñÈ¡³éÈ¡ÀñÆ·
	public class GoodsGetDrawGiftGoodsMsg_5_32 : BaseProto {

		public static int getCode() {
			return (1312);
		}

		public ushort code;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
		}
	}
}
