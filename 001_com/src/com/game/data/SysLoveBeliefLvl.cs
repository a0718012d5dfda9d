/*
 * Field-only class of two signed ints, lvl and lvl_add.
 */
namespace com.game.data
{
    public class SysLoveBeliefLvl
    {
        public uint unikey;
        public int lvl;
        public int lvl_add;
    }
}
