/*
 * Holds one dragon vein row. attr, cost and rebirth_cost are flat int arrays, and callers decide
 * how to read their layout.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysDragonVeinVo
	{
		
        public uint unikey;
        public uint id;  // id
        public int position;  // 部位
        public int rebirth;  // 转生次数
        public int equip_type;  // 装备类型
        public int[] attr;  // 永久属性
        public int[] cost;  // 提升消耗
        public int[] rebirth_cost;  // 转生消耗
	}
}
