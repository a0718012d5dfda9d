using System.IO;
using XLua;

namespace Proto {
	public class BraveDuelStopMatchMsg_111_5 : BaseProto {
		public ushort code;
		public BraveDuelStopMatchMsg_111_5() {
		}
		/// <summary>
		/// 28421 = 111 * 256 + 5. The high byte groups the duel messages and the low byte picks
		/// this one.
		/// </summary>
		public static int getCode() {
			return 28421;
		}
		/// <summary>
		/// The only field is a two-byte result code, so the wire layout is just that code.
		/// </summary>
		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
		}
	} // end of class BraveDuelStopMatchMsg_111_5
} // end of Proto
