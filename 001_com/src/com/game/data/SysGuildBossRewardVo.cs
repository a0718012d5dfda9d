/*
 * Holds one guild boss reward row: an int id and five reward fields, each stored as a string.
 */
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildBossRewardVo
	{
        public uint unikey;
        public int id;  // 层数
        public string gold_reward;  // 铜钱
        public string wood_reward;  // 木之石
        public string water_reward;  // 水之石
        public string fire_reward;  // 火之石
        public string earth_reward;  // 土之石
	}
}
