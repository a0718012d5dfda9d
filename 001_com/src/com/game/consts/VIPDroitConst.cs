namespace com.game.consts
{
    /// <summary>
    /// Values are VIP privilege level numbers; changing one changes which level unlocks the
    /// feature.
    /// </summary>
    public class VIPDroitConst
    {
        /// <summary>
        /// 合成一键合成金色
        /// </summary>
        public const int AlchemyLevel1 = 16;
        /// <summary>
        /// 合成一键合成血石，邪石
        /// </summary>
        public const int AlchemyLevel2 = 17;
        /// <summary>
        /// 解锁合成枫木，一键合成紫色
        /// </summary>
        public const int AlchemyLevel3 = 18;

        /// <summary>
        /// 解锁强化大师
        /// </summary>
        public const int Strengthen_ten = 23;

    }
}
