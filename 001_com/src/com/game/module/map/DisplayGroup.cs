using com.u3d.bases.display;

namespace com.game.module.map
{
    /// <summary>
    /// The groups AppMap keeps its displays in, by the entity type its keys begin with.
    /// </summary>
    public static class DisplayGroup
    {
        // The escort fairies of the players (ElfMgr.RemoveDisplay, its one reader), kept as elves (702).
        public const int DISPLAY_GROUP_NPC = EntityType.ET_ELF;
    }
}
