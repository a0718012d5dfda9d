/*
 * Holds one guild slay rank reward row, in which rank is a flat array and goods is a jagged one.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildSlayRankRewardVo
	{
		
        public uint unikey;
        public uint id;  // ID
        public string name;  // 名次
        public uint[] rank;  // 排名
        public uint[][] goods;  // 奖励
	}
}
