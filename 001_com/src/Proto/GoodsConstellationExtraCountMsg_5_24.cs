/*
 * Reads a single unsigned byte count from the stream; getCode gives 1304, which is 5 * 256 + 24.
 */
using System.IO;

namespace Proto {
	//Ç°¶æ°³£ºÖÇÑÛ¼Ó³É²Ö¿âÉÌÆ·Ë¢ÐÂ´ÎÊýÏÞÖÆ
	public class GoodsConstellationExtraCountMsg_5_24 : BaseProto {

		public static int getCode() {
			return (1304);
		}

		public byte count;
		

		public void read(MemoryStream msdata) {
			 count = proto_util.readUByte(msdata);
		}
	}
}
