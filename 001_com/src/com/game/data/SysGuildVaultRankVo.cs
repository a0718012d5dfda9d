/*
 * Holds one guild vault rank row. rank is a byte, so it is capped at 255.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildVaultRankVo
	{
		
        public uint unikey;
        public byte rank;  // 名次
        public uint[][] reward;  // 奖励
	}
}
