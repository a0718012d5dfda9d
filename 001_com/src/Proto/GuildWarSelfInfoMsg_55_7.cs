using System.Collections.Generic;
using System.IO;


namespace Proto
{
	// 55 -> 7 个人奖励信息
	public class GuildWarSelfInfoMsg_55_7 : BaseProto
	{
		/// <summary>
		/// The code 14087 is also returned by GuildWarTeamInfoMsg_55_7, so dispatch by code alone
		/// cannot tell the two apart.
		/// </summary>
		public static int getCode() {return 14087;}

		public uint score;
		public List<ushort> rewardState;
		public GuildWarSelfInfoMsg_55_7()
		{
			rewardState = new List<ushort>();
		}

		public void read(MemoryStream msdata)
		{
			score = proto_util.readUInt(msdata);
			// rewardState is appended to rather than replaced on each read.
			proto_util.readLoopUShort(msdata, rewardState);
		}

    }

}
