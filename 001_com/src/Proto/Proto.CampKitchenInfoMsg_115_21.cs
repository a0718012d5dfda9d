/*
 * Decodes two PKeyValue lists, reward and then list, followed by a uint time. Both lists share one
 * element type, so only the order of the readLoop calls decides which block lands in which list.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
	public class CampKitchenInfoMsg_115_21 : BaseProto {
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		public uint time;
		public CampKitchenInfoMsg_115_21() {
		}
		public static int getCode() {
			return 29461;
		}
		public void read(MemoryStream msdata) {
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
			PCustomDataType.PKeyValue.readLoop(msdata, list);
			time = proto_util.readUInt(msdata);
		}
	} // end of class CampKitchenInfoMsg_115_21
} // end of Proto
