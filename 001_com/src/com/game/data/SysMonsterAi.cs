/*
 * Field-only class of id, walk_time and attack_time, marked [Serializable] for runtime
 * serializers.
 */
using System;

namespace com.game.data
{
    [Serializable]
    public class SysMonsterAi
    {
        public uint unikey;
        public int id;
        public int walk_time;
        public int attack_time;
    }
}
