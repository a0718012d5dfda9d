/*
 * Decodes a message whose body is only a list of PKeyValue pairs, filled through
 * PKeyValue.readLoop into the list created with the object.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
	public class PayRedPacketNewMsg_113_4 : BaseProto {
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		public PayRedPacketNewMsg_113_4() {
		}
		public static int getCode() {
			return 28932;
		}
		public void read(MemoryStream msdata) {
			PCustomDataType.PKeyValue.readLoop(msdata, list);
		}
	} // end of class PayRedPacketNewMsg_113_4
} // end of Proto
