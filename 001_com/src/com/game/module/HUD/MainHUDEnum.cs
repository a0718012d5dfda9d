namespace Com.Game.Module.HUD
{
    /// <summary>Update codes the wedding hall's gold label follows: the blessing gold grew (MarryMode.UPDATE_MARRY_GOLD, with the total).</summary>
    public enum MainHUDEnum
    {
        GOLD1_UPDATE = 39,
    }
}
