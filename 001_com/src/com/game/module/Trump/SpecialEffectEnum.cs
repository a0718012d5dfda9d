/*
 * Numbers each kind of trump skill special effect from 1 to 21. No member has the value 0, so a
 * default or zero value names no effect.
 */
namespace Com.Game.Module.Trump
{
    /// <summary>Kinds of special effect a trump skill carries (SysSkillBaseVo.spcID), read by TrumpLogic.ParseSpecEffect.</summary>
    public enum SpecialEffectEnum
    {
        BUFF = 1,
        BATTLE_READY_BUFF = 2,
        AUTO_DROP_BUFF = 3,
        CHANGE_BUFF = 4,
        BUFF2 = 5,
        HUDUN = 6,
        ATTACK_BUFF = 7,
        START_BUFF = 8,
        END_BUFF = 9,
        ON_ROUND_END_BUFF = 10,
        ON_ENTER_GROUND = 11,
        ANGRY = 12,
        CONTINUE = 13,
        ON_NORMAL_DIE = 14,
        ON_NORMAL_HP = 15,
        BUFF_MANA = 16,
        TARGET_BUFF = 17,
        AI_BUFF = 18,
        HIGH_BARUT_BUFF = 19,
        FIELD_BUFF = 20,
        GM_MP = 21,
    }
}
