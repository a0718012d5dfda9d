namespace Com.Game.Module.Trump
{
    /// <summary>Kinds of a trump's talent skill (SysSkillBaseVo.spcID of the talent).</summary>
    public enum TrumpTalent
    {
        INTERNAL_HURT = 1,
        CHANGE_BODY = 2,
        ADD_HP = 3,
        ADD_MP = 4,
        CLEAR_BUFF = 5,
        ADD_HP_TO_SELF = 6,
        ADD_CRYSTAL_SHIELD = 7,
    }
}
