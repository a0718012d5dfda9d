/*
 * Holds one guild slay elem row: an id, an icon, a base hurt and a flat number array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildSlayElemVo
	{
		
        public uint unikey;
        public uint id;  // ID
        public uint icon;  // 图标
        public uint hurt;  // 基础伤害
        public uint[] number;  // 伤害加成
	}
}
