/*
 * Holds one guild slay reward row, in which goods is flat while reward is jagged.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildSlayRewardVo
	{
		
        public uint unikey;
        public uint id;  // ID
        public uint[] goods;
        public uint hurt;  // 基础伤害
        public uint[][] reward;  // 最大伤害奖励
	}
}
