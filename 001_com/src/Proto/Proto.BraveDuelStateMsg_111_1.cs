using System.IO;
using XLua;

namespace Proto {
	public class BraveDuelStateMsg_111_1 : BaseProto {
		public ushort time;
		public BraveDuelStateMsg_111_1() {
		}
		/// <summary>
		/// Message code is 111 * 256 + 1 = 28417, matching the _111_1 suffix. The dispatcher routes
		/// on this value, so it must stay unique.
		/// </summary>
		public static int getCode() {
			return 28417;
		}
		/// <summary>
		/// Reads exactly two bytes. A packet that is shorter fails in proto_util and is not handled
		/// here.
		/// </summary>
		public void read(MemoryStream msdata) {
			time = proto_util.readUShort(msdata);
		}
	} // end of class BraveDuelStateMsg_111_1
} // end of Proto
