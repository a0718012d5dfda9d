/*
 * Field-only class; goods is a flat int array, add a jagged one.
 */
namespace com.game.data
{
    public class SysLoveBelief
    {
        public uint unikey;
        public int lvl;
        public int[] goods;
        public int believe;
        public int[][] add;
    }
}
