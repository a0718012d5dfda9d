/*
 * Holds one row of this table: an id with its flat att array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysEquipTransTarget
	{
		
        public uint unikey;
        public uint id;  // 装备等级
        public uint[] att;  // 属性
	}
}
