namespace com.game.module.TwelveHolyWar
{
    /// <summary>The panel ids of the holy war views (the UIGuideConst ids: UI_TWElVE_HOLY_WAR).</summary>
    public enum PanelType
    {
        NewHolyWarView = 386,
    }
}
