/*
 * Field-only class of signed ints plus a flat goods int array.
 */
namespace com.game.data
{
    public class SysMountStar
    {
        public uint unikey;
        public int id;
        public int lvl;
        public int pro;
        public int[] goods;
        public int grade;
        public int plus;
        public int plus_every;
    }
}
