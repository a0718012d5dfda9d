/*
 * Holds one holy cast row, in which goods is a flat int array and att is a jagged one.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysHolyCastVo
	{
		
        public uint unikey;
        public int id;  // id
        public int castlvl;  // 铸造阶数
        public int lvl;  // 等级
        public int[] goods;  // 消耗道具
        public int[][] att;  // 属性
	}
}
