/*
 * Decodes a draw ranking update under code 8453: three uint totals, the previous top buyer's name,
 * and then a PDrawRank list that PDrawRank.readLoop fills.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	//抽奖排行更新
	public class ChoujiangRankMsg_33_5
	{
		public uint sec;//固定时间资源
		public uint diam;//钻石
		public uint wing;//精灵
		public string oldFirst;//上届购买第一个用户名字
		public List<PCustomDataType.PDrawRank> rankList;//抽奖排行榜
		public ChoujiangRankMsg_33_5 () 
		{
			// The string starts empty and the list starts non-null, so both can be used before
			// read runs.
			oldFirst = string.Empty;
			rankList = new List<PCustomDataType.PDrawRank> ();
		}

		public static int getCode(){
			return 8453;
		}

		public void read(MemoryStream msdata){
			sec = proto_util.readUInt(msdata);
			diam = proto_util.readUInt(msdata);
			wing = proto_util.readUInt(msdata);
			oldFirst = proto_util.readString(msdata);
			PCustomDataType.PDrawRank.readLoop(msdata, rankList);
		}
	}
}
