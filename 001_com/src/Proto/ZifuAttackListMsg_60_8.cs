/*
 * Decodes byte attackNum and byte attackMax, then a list of PZifuAttack entries. Because both
 * counts are bytes, each lies between 0 and 255.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class ZifuAttackListMsg_60_8 {

		public byte attackNum;
		public byte attackMax;
		public List<PCustomDataType.PZifuAttack> list;

		public ZifuAttackListMsg_60_8() {
			list = new List<PCustomDataType.PZifuAttack>();
		}

		public static int getCode() {
			// 15368 is 60*256+8.
			return 15368;
		}

		public void read(MemoryStream msdata) {
			attackNum = proto_util.readUByte(msdata);
			attackMax = proto_util.readUByte(msdata);
			PCustomDataType.PZifuAttack.readLoop(msdata, list);
		}
	}
}
