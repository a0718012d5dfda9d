namespace Com.Game.Module.Closet
{
    /// <summary>Function-open ids of the wardrobe tabs (UIGuideConst.UI_CLOSET_FUMO: enchanting).</summary>
    public enum Enablers : uint
    {
        InitFuMo = 135,
    }
}
