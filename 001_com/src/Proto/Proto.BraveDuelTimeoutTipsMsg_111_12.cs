using System.IO;
using XLua;

namespace Proto {
	public class BraveDuelTimeoutTipsMsg_111_12 : BaseProto {
		public BraveDuelTimeoutTipsMsg_111_12() {
		}
		/// <summary>
		/// 28428 = 111 * 256 + 12. The packet carries no body; its arrival alone is the signal.
		/// </summary>
		public static int getCode() {
			return 28428;
		}
		/// <summary>
		/// The body is left empty on purpose, so no bytes are consumed from the stream.
		/// </summary>
		public void read(MemoryStream msdata) {
		}
	} // end of class BraveDuelTimeoutTipsMsg_111_12
} // end of Proto
