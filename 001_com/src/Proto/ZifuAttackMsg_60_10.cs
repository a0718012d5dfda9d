/*
 * Decodes a code, a name string, byte job and ushort lvl, then a PTrumpSetInfo list. name starts
 * as an empty string and trumpList as an empty list, so neither is null before read.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class ZifuAttackMsg_60_10 {

		public ushort code;
		public string name;
		public byte job;
		public ushort lvl;
		public List<PCustomDataType.PTrumpSetInfo> trumpList;

		public ZifuAttackMsg_60_10() {
			name = string.Empty;
			trumpList = new List<PCustomDataType.PTrumpSetInfo>();
		}

		public static int getCode() {
			return 15370;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			PCustomDataType.PTrumpSetInfo.readLoop(msdata, trumpList);
		}
	}
}
