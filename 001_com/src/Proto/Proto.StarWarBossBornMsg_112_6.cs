using System.IO;
using XLua;

namespace Proto {
	public class StarWarBossBornMsg_112_6 : BaseProto {
		public StarWarBossBornMsg_112_6() {
		}
		/// <summary>
		/// 28678 = 112 * 256 + 6. This is the first module with a different high byte from the duel
		/// messages.
		/// </summary>
		public static int getCode() {
			return 28678;
		}
		/// <summary>
		/// Reads nothing, so any extra bytes in the packet are left unread.
		/// </summary>
		public void read(MemoryStream msdata) {
		}
	} // end of class StarWarBossBornMsg_112_6
} // end of Proto
