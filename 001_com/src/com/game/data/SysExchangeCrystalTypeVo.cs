/*
 * Holds one exchange crystal type row: a type, a name and an icon.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysExchangeCrystalTypeVo
	{
		
        public uint unikey;
        public uint type;  // 晶石类型id
        public string name;  // 物品名称
        public uint icon;  // 兑换类型图标
	}
}
