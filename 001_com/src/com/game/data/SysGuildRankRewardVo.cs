/*
 * Holds one guild rank reward row, in which both goods fields are raw strings.
 */
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildRankRewardVo
	{
		public uint unikey;
        public int id;  // id
        public string goods_extra;  // 额外物品奖励
        public string goods;  // 物品奖励
        public int level;  // 门派必须等级限制
	}
}
