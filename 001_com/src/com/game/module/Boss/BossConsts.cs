namespace Com.Game.Module.Boss
{
    /// <summary>
    /// The boss functions whose open state is checked (OpenLevelLimitManager) and that open the
    /// boss window on their tab: the ids UIGuideConst opens DungeonBossView with.
    /// </summary>
    public enum ModuleID
    {
        VIP_BOSS = 364,
        OTHERBOSS = 381
    }

    /// <summary>
    /// The boss window's panel number. No file gives it: it stands at 0, the number a view without
    /// a panel has (BaseView.panelID).
    /// </summary>
    public enum PanelConst
    {
        NUM_Boss_Main
    }

    /// <summary>The guide ids that open the boss window on a server boss tab (as UIGuideConst has them).</summary>
    public enum NewbieGuideType
    {
        BOSS_WORLD = 45,
        RANDOM_BOSS = 74,
        BOSS = 117,
        BOSS_HOME = 380
    }

    /// <summary>BossRandomMode's update codes, by the part of BossRandomNewView each refreshes.</summary>
    public enum OpType
    {
        LEFT_INFO_RESP = 1,
        LEFT_UPDATE = 2,
        BOSS_GUESS_RESQ = 3,
        RIGHT_INFO_RESP = 4,
        BOSS_REWARD_STATE = 5
    }
}
