/*
 * Decodes a one-byte result and a list of PGoodsSimple rewards, which go into the list the
 * constructor made. This message has no code field.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class ZifuAttackResultMsg_60_11 {

		public byte result;
		public List<PCustomDataType.PGoodsSimple> reward;

		public ZifuAttackResultMsg_60_11() {
			reward = new List<PCustomDataType.PGoodsSimple>();
		}

		public static int getCode() {
			return 15371;
		}

		public void read(MemoryStream msdata) {
			result = proto_util.readUByte(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, reward);
		}
	}
}
