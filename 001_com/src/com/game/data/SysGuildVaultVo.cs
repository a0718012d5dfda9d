/*
 * Holds one guild vault row. id is a byte, unlock is a byte array, and reward and reward_public
 * are separate jagged uint arrays.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildVaultVo
	{
		
        public uint unikey;
        public byte id;  // 金库编号
        public uint monster;  // BOSSid
        public uint hp_rate;  // 血量增减值
        public byte[] unlock;  // 解锁条件
        public uint[][] reward;  // 挑战通关奖励
        public uint[][] reward_public;  // 公共奖励
        public uint guild_gold;  // 繁荣度加成
        public uint map;  // 副本id
	}
}
