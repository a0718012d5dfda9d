/*
 * Plain record of public fields with no logic; att nests uint arrays three levels deep and rewards
 * two levels, and clear defaults to false when unassigned.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWingGrowVo
    {
        public uint unikey;
        public int level;
        public string name;
        public uint[][][] att;
        public int[] goods;
        public int wing;
        public bool clear;
        public int[] bless_value;
        public uint level_2;
        public int[] skill;
        public int[] aptitude_max;
        public int[] grow_max;
        public int[][] rewards;

    }
}
