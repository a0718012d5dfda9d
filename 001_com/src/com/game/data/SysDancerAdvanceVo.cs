/*
 * Public-field record with no methods.
 */
namespace com.game.data
{
    public class SysDancerAdvanceVo
    {
        public uint unikey;
        public int level;
        public string name;
        /// <summary>
        /// As a byte, color holds only 0 to 255.
        /// </summary>
        public byte color;
        /// <summary>
        /// Three nested levels of uint arrays; any level may be null or vary in length.
        /// </summary>
        public uint[][][] att;
        public int[] goods;
        public int dancer;
        public int dancer_res;
        public int head_pic;
        public uint[] normal_skill;
        public uint talent_skill;
        public uint speed;
        public bool clear;
        public int[] bless_value;
        public uint level_2;
        public int[] aptitude_max;
        public int[] grow_max;
        /// <summary>
        /// Jagged int array of rows, and each row may have a different length.
        /// </summary>
        public int[][] rewards;
        public uint show_angle;
        public uint model_radio;
    }
}
