/*
 * Record pairing a flat function array with a jagged function_all array, with no logic.
 */
namespace com.game.data
{
    public class SysAdventureBuildVo
    {
        public uint unikey;
        public uint lvl;
        public int exp;
        public int[] function;
        public int[][] function_all;
    }
}
