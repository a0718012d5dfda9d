namespace Com.Game.Module.Soul
{
    /// <summary>Function-open ids of the soul module (UIGuideConst.UI_SOUL_ITEM_OPEN: opening a skill-book hole).</summary>
    public static class SysModuleFunction
    {
        public const int SoulHole = 207;
    }
}
