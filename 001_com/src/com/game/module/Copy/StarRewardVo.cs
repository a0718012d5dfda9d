namespace Com.Game.Module.Copy
{
    /// <summary>
    /// Star grade and reward state of one map in one chapter. A reward needs
    /// GET_REWARD_NEED_STAR_NUM stars.
    /// </summary>
    public class StarRewardVo
    {
        /// <summary>
        /// 章
        /// </summary>
        public uint groupId;

        /// <summary>
        /// mapID
        /// </summary>
        public uint mapId;

        /// <summary>
        /// 战斗评分等级
        /// </summary>
        public ushort grade;
        
        /// <summary>
        /// 是否领取奖励
        /// </summary>
        public bool IsGetReward;
    }
}
