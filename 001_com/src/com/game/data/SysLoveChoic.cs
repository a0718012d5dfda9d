/*
 * Field-only class; reward is jagged int but first_reward jagged uint.
 */
namespace com.game.data
{
    public class SysLoveChoic
    {
        public uint unikey;
        public int id;
        public int monetype;
        public int diam;
        public int[][] reward;
        public uint[][] first_reward;
    }
}
