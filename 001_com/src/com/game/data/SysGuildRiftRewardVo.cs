/*
 * Has the same shape as SysGuildRiftRank: a rank with a jagged reward array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildRiftRewardVo
	{
		
        public uint unikey;
        public uint rank;  // 名次
        public uint[][] reward;  // 奖励
	}
}
