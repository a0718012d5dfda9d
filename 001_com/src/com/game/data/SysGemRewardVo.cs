/*
 * Holds one gem reward row, in which reward is a flat array and look is a jagged one.
 */
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGemRewardVo
	{
		public uint unikey;
        public uint type;  // 奖励类型
        public uint value;  // 奖励通用
        public uint[] reward;  // 奖励道具
        public uint[][] look;  // 展示道具
	}
}
