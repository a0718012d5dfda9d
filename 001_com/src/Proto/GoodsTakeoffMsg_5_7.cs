/*
 * Decodes a single ushort code; 1287 is 5 * 256 + 7.
 */
using System.IO;

namespace Proto {
	//ÍÑÏÂ×°±¸
	public class GoodsTakeoffMsg_5_7 : BaseProto {

		public static int getCode() {
			return (1287);
		}

		public ushort code;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
		}
	}
}
