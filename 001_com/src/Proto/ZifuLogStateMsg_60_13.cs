/*
 * Has no fields, and read consumes nothing from the stream.
 */
using System.IO;

namespace Proto {
	public class ZifuLogStateMsg_60_13 {

		public static int getCode() {
			return 15373;
		}

		public void read(MemoryStream msdata) {
		}
	}
}
