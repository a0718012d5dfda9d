namespace Com.Game.Module.GoodsLimitsShop
{
    /// <summary>SysMapVo.subtype of a town or field map: the world boss's map (no file gives its number).</summary>
    public enum MapSubTypeEnum
    {
        PVP_BOSS = 1
    }
}
