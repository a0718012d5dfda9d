/*
 * Decodes a single ushort code; getCode returns 1323, which equals 5 * 256 + 43 and matches the
 * name.
 */
using System.IO;

namespace Proto {
	//ÇúÐÇ¦Ï£ºÕÙ»½·õ»¯±øÇ¿»¯
	public class GoodsDragonEvinUpMsg_5_43 : BaseProto {

		public static int getCode() {
			return (1323);
		}

		public ushort code;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
		}
	}
}
