/*
 * Holds one dungeon boss row, in which show_reward is a jagged array of int arrays.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
	public class SysDungeonBoss
	{
		
        public uint unikey;
        public int map;  // 副本id
        public int monster;  // 怪物id
        public int type;  // 奖励类型
        public int[][] show_reward;  // 显示掉落
	}
}
