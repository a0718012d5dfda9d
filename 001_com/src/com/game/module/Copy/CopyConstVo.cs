/*
 * Two constants for the copy module: an icon index used on world map name-cover buttons, and the
 * star count needed to claim a reward.
 */
using com.game;
using com.game.data;
using Com.Game.Utils;
using com.game.vo;
using com.game.manager;
using com.game.module.Task;

namespace Com.Game.Module.Copy
{
    public class CopyConstVo
    {
        /// <summary>
        /// 世界地图结点中名字掩盖按钮中的icon下标
        /// </summary>
        public const int WORLD_POINT_NAME_COVER_ICON = 0;
        /// <summary>
        /// 领取奖励需要的星级
        /// </summary>
        public const int GET_REWARD_NEED_STAR_NUM = 3;
    }
}
