/*
 * Plain record of public fields with no logic. Unlike the other records here, name is a string
 * array. att nests uint arrays three levels deep and rewards two levels, and clear defaults to
 * false.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWeaponAadvance
    {
        public uint unikey;
        public int level;
        public string[] name;
        public byte color;
        public uint[][][] att;
        public int[] goods;
        public int[] resource_id;
        public int[] print;
        public bool clear;
        public int[] bless_value;
        public uint level_2;
        public int[] skill;
        public int[] aptitude_max;
        public int[] grow_max;
        public int[][] rewards;

    }
}
