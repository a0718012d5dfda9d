namespace Com.Game.Module.GoodsLimitsShop
{
    /// <summary>
    /// SysMapVo.subtype of a single-player instance: the exp copy is 6 (SysMapVo.ESubType.ExpCopy);
    /// no file gives the war, teach and VIP instances' numbers, so they take the first ones free.
    /// </summary>
    public enum SingleMapTypeEnum
    {
        MAP_PVE_SINGLE_WAR = 1,
        MAP_PVE_SINGLE_TEACH = 2,
        MAP_VIP = 3,
        MAP_PVE_SINGLE_EXP = 6
    }
}
