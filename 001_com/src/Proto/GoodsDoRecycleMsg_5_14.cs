/*
 * Decodes a ushort code followed by a one-byte position, in that order, from the stream.
 */
using System.IO;

namespace Proto {
	//ÖÆ×÷»ØÊÕ
	public class GoodsDoRecycleMsg_5_14 : BaseProto {

		public static int getCode() {
			return (1294);
		}

		public ushort code;
		public byte pos;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
			 pos = proto_util.readUByte(msdata);
		}
	}
}
