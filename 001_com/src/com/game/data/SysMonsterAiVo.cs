/*
 * Field-only class of signed ints; unlike SysMonsterAi it has no [Serializable] mark and carries
 * more timing fields.
 */
namespace com.game.data
{
    public class SysMonsterAiVo
    {
        public uint unikey;
        public int id;
        public int walk_time;
        public int stand_time;
        public int attack_interval;
        public int fight_capacity_influence;
        public int move_speed_add;
        public int attack_speed_reduce;
    }
}
