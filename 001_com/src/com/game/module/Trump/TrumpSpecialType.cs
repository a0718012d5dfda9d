/*
 * Numbers the special effects a trump can carry, from 1 to 20, for use as dictionary keys. No
 * member has the value 0, so a default value is not one of them.
 */
namespace Com.Game.Module.Trump
{
    /// <summary>Keys of TrumpVo.trumpSpecialEffects, the special effects a trump carries.</summary>
    public enum TrumpSpecialType
    {
        USE_TIME = 1,
        ADD_SHIELD_MISS_BUFF = 2,
        SCOPE_ERG_REDUCE_ATTACK = 3,
        INTERNAL_INCREASE_HP = 4,
        INTERNAL_INCREASE_MASTER_HP = 5,
        INTERNAL_PET_MASTER_INCREASE_HP = 6,
        INTERNAL_HURT = 7,
        REDUCE_ENEMY_MAGIC = 8,
        EXTERNAL_BUFF = 9,
        BLOOD_SUCKING = 10,
        INCRE_TRUMP_HP = 11,
        ADD_SHIELD_BY_HURT_BUFF = 12,
        RATE_CRITICAL = 13,
        REFLECT_DAMAGE = 14,
        ADD_DAMAGE = 15,
        POISON_HURT = 16,
        DEBUFF_RESISTANT = 17,
        CHECK_ADD_ATTACK_BY_HURT = 18,
        CHECK_ADD_DESTROY_SHIELD = 19,
        TRUMP_RATE = 20,
    }
}
