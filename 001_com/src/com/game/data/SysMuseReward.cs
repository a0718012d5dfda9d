/*
 * Field-only class; muse_rank, rich_reward and rich_rank are int arrays, title uint.
 */
namespace com.game.data
{
    public class SysMuseReward
    {
        public uint unikey;
        public uint id;
        public int[] muse_rank;
        public int[] rich_reward;
        public int[] rich_rank;
        public uint[] title;
    }
}
