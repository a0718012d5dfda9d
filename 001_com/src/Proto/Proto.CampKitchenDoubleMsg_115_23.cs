using System.IO;
using XLua;

namespace Proto {
	public class CampKitchenDoubleMsg_115_23 : BaseProto {
		public ushort time;
		public CampKitchenDoubleMsg_115_23() {
		}
		public static int getCode() {
			return 29463;
		}
		/// <summary>
		/// 29463 = 115 * 256 + 23. Only a two-byte time is sent.
		/// </summary>
		public void read(MemoryStream msdata) {
			time = proto_util.readUShort(msdata);
		}
	} // end of class CampKitchenDoubleMsg_115_23
} // end of Proto
