using com.u3d.bases.consts;

namespace com.game.consts
{
    /// <summary>The monsters that are gathered, not fought (SysMonsterVo.type): herbs and treasures.</summary>
    public enum CPT
    {
        HER = MonsterType.COLLECTION_MONSTER,
        TREASURE = MonsterType.COLLECTION_MONSTER_MISSION,
    }
}
