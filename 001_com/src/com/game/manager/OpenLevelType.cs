namespace com.game.manager
{
    /// <summary>Function-open ids (SysGuideLimitVo) that OpenLevelLimitManager.CheckOpenState is asked about.</summary>
    public static class OpenLevelType
    {
        public const int EQUIP_FORGING_TIPS = 176;
        public const int MYSTERY_ADVANTURE_ROB = 110;
        public const int XINGJI_LINGYUE = 187;
    }
}
