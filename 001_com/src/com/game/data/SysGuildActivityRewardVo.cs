/*
 * Holds one guild activity reward row: an id and a jagged goods array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildActivityRewardVo 
	{
		
        public uint unikey;
        public int id;  // 门派等级
        public uint[][] goods;  // 门派奖励
	}
}
