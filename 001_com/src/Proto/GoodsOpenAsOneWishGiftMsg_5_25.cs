/*
 * Decodes one ushort code from the stream; getCode's 1305 is 5 * 256 + 25.
 */
using System.IO;

namespace Proto {
	//´ò¿ªÒ»·¢¿É¶¯Ï²»¶ÀñÆ·
	public class GoodsOpenAsOneWishGiftMsg_5_25 : BaseProto {

		public static int getCode() {
			return (1305);
		}

		public ushort code;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
		}
	}
}
