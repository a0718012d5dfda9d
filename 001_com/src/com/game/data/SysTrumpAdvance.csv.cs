/*
 * Plain record of public fields with no logic. att nests uint arrays three levels deep and rewards
 * two levels, and each level is jagged. clear defaults to false, and color is a byte limited to 0
 * through 255.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTrumpAdvance
    {
        public uint unikey;
        public int level;
        public string name;
        public byte color;
        public uint[][][] att;
        public int[] goods;
        public int trump;
        public int trump_res;
        public int head_pic;
        public uint[] normal_skill;
        public uint talent_skill;
        public uint speed;
        public bool clear;
        public int[] bless_value;
        public uint level_2;
        public int[] aptitude_max;
        public int[] grow_max;
        public int[][] rewards;
        public uint show_angle;
        public uint model_radio;
    }
}
