namespace com.game.manager
{
    /// <summary>
    /// Function-open ids (SysGuideLimitVo) that OpenLevelLimitManager.CheckOpenState is asked about:
    /// the panel ids of UIGuideConst for forging, the growth camp (elf adventure) and equipment compose.
    /// </summary>
    public static class OpenLevelType
    {
        public const int EQUIP_FORGING_TIPS = 365;
        public const int MYSTERY_ADVANTURE_ROB = 354;
        public const int XINGJI_LINGYUE = 362;
    }
}
