using System.IO;
using XLua;

namespace Proto {
	/// <summary>
	/// Task commit, code 28677 = 112 * 256 + 5, with the same single-ushort layout as accept.
	/// </summary>
	public class StarWarTaskCommitMsg_112_5 : BaseProto {
		public ushort code;
		public StarWarTaskCommitMsg_112_5() {
		}
		public static int getCode() {
			return 28677;
		}
		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
		}
	} // end of class StarWarTaskCommitMsg_112_5
} // end of Proto
