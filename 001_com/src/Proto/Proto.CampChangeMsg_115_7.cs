using System.IO;
using XLua;

namespace Proto {
	public class CampChangeMsg_115_7 : BaseProto {
		public ushort code;
		public CampChangeMsg_115_7() {
		}
		public static int getCode() {
			return 29447;
		}
		/// <summary>
		/// 29447 = 115 * 256 + 7. Only a result code is sent.
		/// </summary>
		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
		}
	} // end of class CampChangeMsg_115_7
} // end of Proto
