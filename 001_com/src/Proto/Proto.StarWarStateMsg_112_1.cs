using System.IO;
using XLua;

namespace Proto {
	public class StarWarStateMsg_112_1 : BaseProto {
		public ushort time;
		public StarWarStateMsg_112_1() {
		}
		/// <summary>
		/// 28673 = 112 * 256 + 1. This has the same layout as the duel state message but its own
		/// code.
		/// </summary>
		public static int getCode() {
			return 28673;
		}
		/// <summary>
		/// time is a ushort, so it is capped at 65535 in whatever unit the server sends.
		/// </summary>
		public void read(MemoryStream msdata) {
			time = proto_util.readUShort(msdata);
		}
	} // end of class StarWarStateMsg_112_1
} // end of Proto
