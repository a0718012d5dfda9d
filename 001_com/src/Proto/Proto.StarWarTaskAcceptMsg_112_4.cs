using System.IO;
using XLua;

namespace Proto {
	public class StarWarTaskAcceptMsg_112_4 : BaseProto {
		public ushort code;
		public StarWarTaskAcceptMsg_112_4() {
		}
		/// <summary>
		/// 28676 = 112 * 256 + 4. It carries only a result code for task accept.
		/// </summary>
		public static int getCode() {
			return 28676;
		}
		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
		}
	} // end of class StarWarTaskAcceptMsg_112_4
} // end of Proto
