/*
 * Field-only class of signed ints: lvl and fight_capacity, then hp, min/max attack pairs, defence
 * and hurt columns, three more def_ columns, exp and gold.
 */
namespace com.game.data
{
    public class SysMonsterAdaptRuleVo
    {
        public uint unikey;
        public int lvl;
        public int fight_capacity;
        public int hp;
        public int att_p_min;
        public int att_p_max;
        public int att_m_min;
        public int att_m_max;
        public int def_p;
        public int def_m;
        public int hurt_p;
        public int hurt_m;
        public int hurt_final;
        public int def_fire_wall;
        public int def_thunder;
        public int def_ice_frost;
        public int exp;
        public int gold;
    }
}
