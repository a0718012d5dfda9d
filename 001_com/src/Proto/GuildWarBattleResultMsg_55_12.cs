/*
 * Parses the outcome of one guild war battle: result and match number as bytes, score and
 * contribution as unsigned shorts, then item rewards.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	// 55_12 GuildWarBattleResultMsg
	public class GuildWarBattleResultMsg_55_12{
		public static int getCode(){
			return 14092;
		}

		public byte result;//0胜；1负
		public byte times;//第几场
		public ushort score;//获得积分
		public ushort devotion;//获得的贡献度
		public List<PCustomDataType.PKeyValue> reward;//获得的道具
		public GuildWarBattleResultMsg_55_12()
		{
			reward = new List<PCustomDataType.PKeyValue>();
		}

		public void read(MemoryStream msdata)
		{
			result = proto_util.readUByte (msdata);
			times = proto_util.readUByte (msdata);
			score = proto_util.readUShort (msdata);
			devotion = proto_util.readUShort (msdata);
			// Item rewards are read last, into the list created in the constructor, so that list
			// exists before readLoop fills it.
			PCustomDataType.PKeyValue.readLoop (msdata, reward);
		}
	}
}
