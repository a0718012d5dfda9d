namespace com.net.connection
{
    /// <summary>
    /// Command ids of the resource fight (module 80) that ResourceFightControl registers:
    /// module * 256 + sub, as in CMD.
    /// </summary>
    public class WebSocketID
    {
        public const uint RESOURCE_ROB_INFO_80_1 = 20481;
        public const uint RESOURCE_ROB_DRAW_80_2 = 20482;
        public const uint RESOURCE_ROB_ITEM_STATE_80_4 = 20484;
        public const uint RESOURCE_ROB_MAP_80_5 = 20485;
        public const uint RESOURCE_ROB_CRYSTAL_COUNT_80_6 = 20486;
        public const uint RESOURCE_ROB_CRYSTAL_DOUBLE_80_7 = 20487;
        public const uint RESOURCE_ROB_TREASURE_START_80_10 = 20490;
        public const uint RESOURCE_ROB_TREASURE_STOP_80_11 = 20491;
        public const uint RESOURCE_ROB_TREASURE_ACTIVITY_80_12 = 20492;
        public const uint RESOURCE_ROB_TREASURE_ACTIVITY_COUNT_80_13 = 20493;
    }
}
