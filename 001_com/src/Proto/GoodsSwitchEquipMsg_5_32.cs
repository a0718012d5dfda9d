/*
 * Decodes a ushort code and a one-byte set value, in that order, under 1312.
 */
using System.IO;

namespace Proto {
	//ÇÐ»»×°±¸
	public class GoodsSwitchEquipMsg_5_32 {

		public static int getCode() {
			return (1312);
		}

		public ushort code;
		public byte set;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
			 set = proto_util.readUByte(msdata);
		}
	}
}
