/*
 * Reads a ushort id and then isRebirth, which is kept as a raw byte rather than a bool.
 */
using System.IO;

namespace Proto {
	//ÇúÐÇ¦Ï£ºÕÙ»½·õ»¯±øÈÙÒ«
	public class GoodsDragonEvinMsg_5_42 : BaseProto {

		public static int getCode() {
			return (1322);
		}

		public ushort id;
		public byte isRebirth;
		

		public void read(MemoryStream msdata) {
			 id = proto_util.readUShort(msdata);
			 isRebirth = proto_util.readUByte(msdata);
		}
	}
}
