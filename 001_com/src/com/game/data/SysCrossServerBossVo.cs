/*
 * Record whose show_reward is a jagged uint array, with no methods or checks.
 */
namespace com.game.data
{
    public class SysCrossServerBossVo
    {
        public uint unikey;
        public uint id;
        public uint monster;
        public uint max_harm;
        public uint[][] show_reward;
    }
}
