/*
 * Field-only class; att is three levels deep, rewards jagged, and goods, bless_value, skill,
 * aptitude_max and grow_max are flat int arrays.
 */
namespace com.game.data
{
    public class SysMountAdvance
    {
        public uint unikey;
        public int level;
        public string name;
        public byte color;
        public uint[][][] att;
        public int[] goods;
        public int mount;
        public int mount_res;
        public int head_pic;
        public byte type;
        public string bone_path;
        public int speed;
        /// <summary>
        /// clear is the only bool field; color and type are bytes.
        /// </summary>
        public bool clear;
        public int[] bless_value;
        public uint level_2;
        public int[] skill;
        public int[] aptitude_max;
        public int[] grow_max;
        public int[][] rewards;
        public uint show_angle;
        public uint model_radio;
    }
}
