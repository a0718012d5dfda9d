/*
 * Reads a foothold status update: an occupy flag, a score, then one-byte friend and enemy head
 * counts, in that fixed order.
 */
using System.IO;

namespace Proto
{
	// 55_20 GuildWarFootholdScoreMsg
	public class GuildWarFootholdScoreMsg_55_20{
		public static int getCode(){
			return 14100;
		}

		public bool isOccupy;//是否占领
		public ushort score;//攻坚积分
		public byte friendNum;//据点内友方人数 0<= roleNum <= 6
		public byte enemyNum;//据点内敌方人数 0<= roleNum <= 6
		public GuildWarFootholdScoreMsg_55_20()
		{
		}

		public void read(MemoryStream msdata)
		{
			isOccupy = proto_util.readBool (msdata);
			score = proto_util.readUShort (msdata);
			// Each count is a byte, so the field itself can carry values up to 255.
			friendNum = proto_util.readUByte (msdata);
			enemyNum = proto_util.readUByte (msdata);
		}
	}
}
