/*
 * Field-only class; rewark is a three-level uint array, muse_power and rich_power jagged ints.
 */
namespace com.game.data
{
    public class SysMuse
    {
        public uint unikey;
        public uint lvl;
        public int goods;
        public uint nub;
        public int[][] muse_power;
        public int[][] rich_power;
        public uint[][][] rewark;
        public int gift_power;
        public string words;
    }
}
