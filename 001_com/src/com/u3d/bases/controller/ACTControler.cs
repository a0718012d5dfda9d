namespace com.u3d.bases.controller
{
    /// <summary>The action states (ActionMgr.State) in which a monster's or follower's AI runs: standing and moving.</summary>
    public static class ACTControler
    {
        public const int ACT_CONTROL_STATE_NORMAL = ActionState.IDLE;
        public const int ACT_CONTROL_STATE_ROUNDSKILL = ActionState.RUN;
    }

    /// <summary>Action states under the names PetAiController uses.</summary>
    public enum ACTION_ID
    {
        IDLE = ActionState.IDLE,
        RUN = ActionState.RUN,
        DIE = ActionState.DEATH
    }

    /// <summary>Display types (EntityType) under the names BeAttackedControllerBase uses.</summary>
    public static class RoleType
    {
        public const int HERO = com.u3d.bases.display.EntityType.ET_PLAYER;
        public const int MONSTER = com.u3d.bases.display.EntityType.ET_MONSTER;
    }

    /// <summary>The display type a monster's hatred entry names (MonsterVo.AddHatred keeps the display's Type).</summary>
    public enum VoType
    {
        kMeVo = com.u3d.bases.display.EntityType.ET_PLAYER,
        kPetVo = com.u3d.bases.display.EntityType.ET_PET
    }

    public static class EntityData
    {
        /// <summary>MeVo.DataUpdate codes a monster raises when it acts or warns of a skill.</summary>
        public enum SOURCE_TYPE
        {
            ENTITY_ACTION_TIMES = 301,
            ENTITY_WARN_TIMES = 302
        }
    }

    /// <summary>Scene position and path-grid tile: world * scenePositionModifyWight gives the tile, tile * scenePositionAdjustWight the world.</summary>
    public static class CoordModifyConst
    {
        public const float scenePositionModifyWight = Assets.Scripts.com.game.utils.Tile.TileConstant.TILE_SIZE3D;
        public const float scenePositionAdjustWight = Assets.Scripts.com.game.utils.Tile.TileConstant.TILE_SIZE;
    }
}
