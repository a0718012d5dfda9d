/*
 * Holds one guard advance row as public fields, with no logic. att and rewards are jagged int
 * arrays, while goods, skill, aptitude_max and grow_max are flat ones.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuardAdvance
	{
		
        public uint unikey;
        public int level;  // 等级
        public string name;
        public byte color;  // 品质
        public int[][] att;  // 属性
        public int[] goods;  // 消耗道具
        public int model;  // 模型
        public int print;  // 模型
        public int height;  // 模型显示
        public bool clear;  // 失败后是否清除
        public int bless_value;  // 增加值
        public int[] skill;
        public int[] aptitude_max;  // 资质上限
        public int[] grow_max;  // 成长上限
        public int[][] rewards;
	}
}
