namespace com.game.module.TwelveHolyWar
{
    /// <summary>The open ids (guide limits, function switches) of the holy war (the UIGuideConst id UI_TWElVE_HOLY_WAR).</summary>
    public enum NewOpenType
    {
        KingCompetition = 386,
    }
}
