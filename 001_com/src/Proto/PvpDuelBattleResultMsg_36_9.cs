/*
 * Decodes a duel result under code 9225. It reads the outcome, the remaining tries, the streak
 * count and streak score, the dragon cards, a score operation and value, and an item reward list,
 * in that order.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	//战斗结果通知
	public class PvpDuelBattleResultMsg_36_9 : BaseProto
	{
		public byte result;//结果 0失败，1胜利，2平局
		public ushort times;//剩余次数
		public byte winningStreak;//连胜次数
		public uint winningStreakScore;//连胜积分
		public uint dragonCard;//龙卡
		public byte scoreOperate;//积分操作 
		public uint score;//积分数值
		public List<PCustomDataType.PGoodsSimple> itemReward;//道具奖励
		public PvpDuelBattleResultMsg_36_9 () 
		{
			itemReward = new List<PCustomDataType.PGoodsSimple> ();
		}

		public static int getCode(){
			return 9225;
		}

		public void read(MemoryStream msdata){
			result = proto_util.readUByte(msdata);
			times = proto_util.readUShort(msdata);
			winningStreak = proto_util.readUByte(msdata);
			winningStreakScore = proto_util.readUInt(msdata);
			dragonCard = proto_util.readUInt(msdata);
			scoreOperate = proto_util.readUByte(msdata);
			score = proto_util.readUInt(msdata);
			// The reward list is read last, so its length can vary without moving any of the
			// fixed-width fields before it.
			PCustomDataType.PGoodsSimple.readLoop(msdata, itemReward);
		}
	}
}
