/*
 * Decodes three values in a fixed order, a byte flag and then two ushorts, num and credit. getCode
 * returns 29462, which is 115 × 256 + 22.
 */
using System.IO;
using XLua;

namespace Proto {
	public class CampKitchenCollectMsg_115_22 : BaseProto {
		public byte flag;
		public ushort num;
		public ushort credit;
		public CampKitchenCollectMsg_115_22() {
		}
		public static int getCode() {
			return 29462;
		}
		public void read(MemoryStream msdata) {
			flag = proto_util.readUByte(msdata);
			num = proto_util.readUShort(msdata);
			credit = proto_util.readUShort(msdata);
		}
	} // end of class CampKitchenCollectMsg_115_22
} // end of Proto
