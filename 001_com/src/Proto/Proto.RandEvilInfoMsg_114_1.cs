/*
 * Decodes a times byte followed by two PRandEvil lists, list and then preList. Both use the same
 * readLoop, so the call order alone decides which block fills which list.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
	public class RandEvilInfoMsg_114_1 : BaseProto {
		public byte times;
		public List<PCustomDataType.PRandEvil> list = new List<PCustomDataType.PRandEvil>();
		public List<PCustomDataType.PRandEvil> preList = new List<PCustomDataType.PRandEvil>();
		public RandEvilInfoMsg_114_1() {
		}
		public static int getCode() {
			return 29185;
		}
		public void read(MemoryStream msdata) {
			times = proto_util.readUByte(msdata);
			PCustomDataType.PRandEvil.readLoop(msdata, list);
			PCustomDataType.PRandEvil.readLoop(msdata, preList);
		}
	} // end of class RandEvilInfoMsg_114_1
} // end of Proto
