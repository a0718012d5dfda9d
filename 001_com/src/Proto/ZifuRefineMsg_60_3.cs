/*
 * Decodes a code, byte state, ushort remainTime, byte refineNum and ushort refreshCost, in that
 * order. refineNum and refreshCost also appear in ZifuInfoMsg_60_1 with the same types.
 */
using System.IO;

namespace Proto {
	public class ZifuRefineMsg_60_3 {

		public ushort code;
		public byte state;
		public ushort remainTime;
		public byte refineNum;
		public ushort refreshCost;

		public static int getCode() {
			return 15363;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			state = proto_util.readUByte(msdata);
			remainTime = proto_util.readUShort(msdata);
			refineNum = proto_util.readUByte(msdata);
			refreshCost = proto_util.readUShort(msdata);
		}
	}
}
