namespace Com.Game.Module.Mount
{
    /// <summary>Panel ids of the mount views (UIGuideConst).</summary>
    public enum PanelIdEnum
    {
        Mount = 125,
    }
}
