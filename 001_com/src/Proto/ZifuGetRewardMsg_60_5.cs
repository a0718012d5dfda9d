/*
 * Decodes a code, a uint expReward, a uint goldReward and a PGoodsSimple list that fills the goods
 * list built in the constructor. The two uints set where the list begins.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class ZifuGetRewardMsg_60_5 {

		public ushort code;
		public uint expReward;
		public uint goldReward;
		public List<PCustomDataType.PGoodsSimple> goods;

		public ZifuGetRewardMsg_60_5() {
			goods = new List<PCustomDataType.PGoodsSimple>();
		}

		public static int getCode() {
			return 15365;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			expReward = proto_util.readUInt(msdata);
			goldReward = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, goods);
		}
	}
}
