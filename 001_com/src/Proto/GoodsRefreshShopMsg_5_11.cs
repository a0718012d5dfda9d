/*
 * Decodes a ushort code and then a one-byte type, in that order, under 1291.
 */
using System.IO;

namespace Proto {
	//Ë¢ÐÂÉÌµê
	public class GoodsRefreshShopMsg_5_11 : BaseProto {

		public static int getCode() {
			return (1291);
		}

		public ushort code;
		public byte type;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
			 type = proto_util.readUByte(msdata);
		}
	}
}
