/*
 * Plain record of public fields with no logic; time is a flat int array, show_reward and
 * show_reward2 are jagged uint arrays, and boss_num is unsigned.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWildBossVo
    {
        public uint unikey;
        public int id;
        public int group;
        public int type;
        public int map;
        public string name;
        public uint boss_num;
        public int hard;
        public int max_harm;
        public int monster;
        public int[] time;
        public uint[][] show_reward;
        public uint[][] show_reward2;
    }
}
