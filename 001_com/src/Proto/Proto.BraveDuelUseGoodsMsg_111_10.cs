using System.IO;
using XLua;

namespace Proto {
	public class BraveDuelUseGoodsMsg_111_10 : BaseProto {
		public ushort code;
		public BraveDuelUseGoodsMsg_111_10() {
		}
		/// <summary>
		/// 28426 = 111 * 256 + 10, the same scheme as the other 111 messages.
		/// </summary>
		public static int getCode() {
			return 28426;
		}
		/// <summary>
		/// Reads one two-byte result code and nothing else.
		/// </summary>
		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
		}
	} // end of class BraveDuelUseGoodsMsg_111_10
} // end of Proto
