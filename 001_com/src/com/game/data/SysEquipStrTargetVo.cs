/*
 * Holds one row of this table: an id with its flat att array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysEquipStrTargetVo
	{
		
        public uint unikey;
        public uint id;  // 等级
        public uint[] att;  // 强化加成
	}
}
