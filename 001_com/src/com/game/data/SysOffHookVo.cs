/*
 * Field-only class; prize is three levels deep, display a jagged uint array.
 */
namespace com.game.data
{
    public class SysOffHookVo
    {
        public uint unikey;
        public uint lvl;
        public int exp;
        public uint[][][] prize;
        public int map;
        public uint[][] display;
    }
}
