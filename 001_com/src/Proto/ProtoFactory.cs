namespace Proto
{
    /// <summary>
    /// Command ids of module 84 (fame) that FameControl registers.
    /// </summary>
    public class ProtoFactory
    {
        public const uint FamePointMsg_84_1 = 21505;
        public const uint FameUpgradeMsg_84_2 = 21506;
        public const uint FameUpdateLvlMsg_84_3 = 21507;
    }
}
