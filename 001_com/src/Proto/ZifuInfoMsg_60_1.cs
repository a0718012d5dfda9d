/*
 * Decodes eleven scalar fields and then a PZifuPos list, all read strictly in declaration order.
 * The reads in read must stay in step with the field layout in the stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class ZifuInfoMsg_60_1 {

		public ushort code;
		public ushort lvl;
		public uint exp;
		public byte state;
		public uint expReward;
		public uint goldReward;
		/// <summary>
		/// refineNum, refineMax, attackNum and attackMax are single bytes, so each count and its
		/// maximum lie between 0 and 255.
		/// </summary>
		public byte refineNum;
		public byte refineMax;
		public byte attackNum;
		public byte attackMax;
		public ushort refreshCost;
		public List<PCustomDataType.PZifuPos> posList;

		public ZifuInfoMsg_60_1() {
			posList = new List<PCustomDataType.PZifuPos>();
		}

		public static int getCode() {
			return 15361;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			lvl = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			expReward = proto_util.readUInt(msdata);
			goldReward = proto_util.readUInt(msdata);
			refineNum = proto_util.readUByte(msdata);
			refineMax = proto_util.readUByte(msdata);
			attackNum = proto_util.readUByte(msdata);
			attackMax = proto_util.readUByte(msdata);
			refreshCost = proto_util.readUShort(msdata);
			// posList is read last, after every scalar, into the list the constructor created.
			PCustomDataType.PZifuPos.readLoop(msdata, posList);
		}
	}
}
