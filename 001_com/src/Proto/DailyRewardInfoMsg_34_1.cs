/*
 * Holds the daily reward entries under code 8705. PDailyRewardInfo.readLoop decodes them into the
 * list built by the constructor.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	//每日奖励信息
	public class DailyRewardInfoMsg_34_1 : BaseProto
	{
		public List<PCustomDataType.PDailyRewardInfo> list;
		public DailyRewardInfoMsg_34_1 () 
		{
			list = new List<PCustomDataType.PDailyRewardInfo> ();
		}

		public static int getCode(){
			return 8705;
		}

		public void read(MemoryStream msdata){
			PCustomDataType.PDailyRewardInfo.readLoop(msdata, list);
		}
	}
}
