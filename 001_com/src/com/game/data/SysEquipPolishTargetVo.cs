/*
 * Holds one polish target row: an id with its flat att array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysEquipPolishTargetVo
	{
		
        public uint unikey;
        public uint id;  // 装备等级
        public uint[] att;  // 属性
	}
}
