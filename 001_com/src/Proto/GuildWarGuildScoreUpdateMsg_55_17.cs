/*
 * Reads the two guild scores as unsigned ints, own first and enemy second; swapping the reads
 * would swap the sides.
 */
using System.IO;

namespace Proto
{
	// 55_17 GuildWarGuildScoreUpdateMsg
	public class GuildWarGuildScoreUpdateMsg_55_17{
		public static int getCode(){
			return 14097;
		}

		public uint myGuildScore;//我方工会积分
		public uint youGuildScore;//敌方工会积分
		public void read(MemoryStream msdata)
		{
			myGuildScore = proto_util.readUInt (msdata);
			youGuildScore = proto_util.readUInt (msdata);
		}
	}
}
