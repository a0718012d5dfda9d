/*
 * Reads a foothold outcome: a win flag, then three unsigned short counters for score, kills and
 * deaths, then item rewards filled through PKeyValue.readLoop.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	// 55_25 GuildWarFootholdResultMsg
	public class GuildWarFootholdResultMsg_55_25{
		public static int getCode(){
			return 14105;
		}

		public bool isWin;//true胜, false败
		public ushort score;//速得积分
		public ushort kill;//速得击杀数
		public ushort dead;//速得死亡数
		public List<PCustomDataType.PKeyValue> goods;//获得的道具
		public GuildWarFootholdResultMsg_55_25()
		{
			// The goods list is created here so readLoop has a list to fill.
			goods = new List<PCustomDataType.PKeyValue>();
		}

		public void read(MemoryStream msdata)
		{
			isWin = proto_util.readBool (msdata);
			score = proto_util.readUShort (msdata);
			kill = proto_util.readUShort (msdata);
			dead = proto_util.readUShort (msdata);
			PCustomDataType.PKeyValue.readLoop (msdata, goods);
		}
	}
}
