/*
 * Holds one guild slay damage row. elem and num are bytes, so each is capped at 255.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildSlayDamageVo
	{
		
        public uint unikey;
        public byte elem;  // 属性
        public byte num;  // 次数
        public uint damage;  // 门派伤害
        public uint[][] reward;  // 奖励
	}
}
