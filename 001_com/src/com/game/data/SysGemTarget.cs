/*
 * Holds one gem target row: a level and a single attr value.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGemTarget
	{
		
        public uint unikey;
        public uint lvl;  // 等级
        public uint attr;  // 属性
	}
}
