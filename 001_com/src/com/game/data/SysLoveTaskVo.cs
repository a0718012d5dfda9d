/*
 * Field-only class; reward is a single int, goods_reward jagged int and add_reward jagged uint.
 */
namespace com.game.data
{
    public class SysLoveTaskVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint parameter;
        public int reward;
        public int[][] goods_reward;
        public string desc;
        public uint[][] add_reward;
    }
}
