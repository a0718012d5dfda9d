namespace com.game.module.siege
{
    /// <summary>
    /// Panel ids of the siege views (the UIGuideConst ids that open them).
    /// </summary>
    public enum PanelsConfig
    {
        SIEGE = 304,
        SIEGEREADY = 305
    }
}
