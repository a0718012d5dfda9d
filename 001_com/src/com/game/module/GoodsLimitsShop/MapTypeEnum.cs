namespace Com.Game.Module.GoodsLimitsShop
{
    /// <summary>SysMapVo.type: 1 the town and field maps, 2 the single-player instances (SysMapVo.EType.Instance).</summary>
    public enum MapTypeEnum
    {
        MAP_MAP = 1,
        MAP_PVE_SINGLE = 2
    }
}
