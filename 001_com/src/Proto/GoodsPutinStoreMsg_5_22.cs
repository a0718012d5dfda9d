/*
 * Decodes one ushort code; getCode gives 1302, which is 5 * 256 + 22.
 */
using System.IO;

namespace Proto {
	//·çÔÆÂÞ¸ç£º·åÄÒÔÔÊ¯
	public class GoodsPutinStoreMsg_5_22 : BaseProto {

		public static int getCode() {
			return (1302);
		}

		public ushort code;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
		}
	}
}
