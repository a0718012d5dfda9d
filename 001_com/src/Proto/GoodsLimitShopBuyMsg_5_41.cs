/*
 * Decodes a ushort code followed by a one-byte position, in that order, under 1321.
 */
using System.IO;

namespace Proto {
	//ÏÞÊ±ÉÌ³Ç¹ºÂò
	public class GoodsLimitShopBuyMsg_5_41 : BaseProto {

		public static int getCode() {
			return (1321);
		}

		public ushort code;
		public byte pos;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
			 pos = proto_util.readUByte(msdata);
		}
	}
}
