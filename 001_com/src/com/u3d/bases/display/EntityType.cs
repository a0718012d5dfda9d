namespace com.u3d.bases.display
{
    /// <summary>
    /// The kinds of scene object (DisplayVo.Type, BaseDisplay.Type) as DisplayCreater, NpcMgr and the
    /// displays set them: 100 a player, 200/201 an npc, 400 a monster, 402 a fighting pet, 405 a
    /// follower, 501 a trap, 702 an elf, 800 a monument, 900 the guild wish stone, 1000 a holy beast.
    /// AppMap keeps drops (1, 2, 698-700) and type 101 apart, so the kinds that nothing in the client
    /// creates have numbers of their own.
    /// </summary>
    public static class EntityType
    {
        public const int EntityType_None = 0;
        public const int EntityType_Player = ET_PLAYER;
        public const int EntityType_Monster = ET_MONSTER;

        public const int ET_NORMAL = 0;
        public const int ET_PLAYER = 100;
        public const int ET_NPC = 200;
        public const int ET_SERVER_NPC = 201;
        public const int ET_MONSTER = 400;
        public const int ET_GATHER = 401;
        public const int ET_PET = 402;
        public const int ET_ESCORT = 405;
        public const int ET_TRAP = 501;
        public const int ET_COPYPOINT = 600;
        public const int ET_PANPAN1 = 601;
        public const int ET_PANPAN2 = 602;
        public const int ET_JI_EQUIPMENT = 701;
        public const int ET_ELF = 702;
        public const int ET_SACRIFICE = 800;
        public const int ET_MONUMENT = 801;
        public const int ET_GUILD_TEMPERANCE = 900;
        public const int ET_HOLY = 1000;
        public const int ET_COUNT = 1001;
    }

    /// <summary>The display types that ActionDisplay.InitHealthView fills the hp bar for.</summary>
    public static class ProcessType
    {
        public const int PLAYER = EntityType.ET_PLAYER;
        public const int NPC = EntityType.ET_PET;
    }

    /// <summary>Action states (ActionMgr.State, ActionState) under the names MeDisplay uses.</summary>
    public static class ActState
    {
        public const int Idle = ActionState.IDLE;
    }

    /// <summary>The action state that plays no clip of its own (a revived player's reset).</summary>
    public static class StateManager
    {
        public const int STATE_ACT_NONE = -1;
    }

    /// <summary>Trap kinds (SysTrapVo.type, as TrapVo.TrapVoIdType numbers them) that carry a model effect.</summary>
    public static class SBSprite
    {
        public enum TrapType
        {
            THORN = 1,
            BRING_HUD = 2,
            HIDDEN_SHOW = 3,
            ASSIST = 4
        }
    }
}
