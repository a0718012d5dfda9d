/*
 * Holds one fight reward row: three integer reward amounts, plus goods_reward kept as a raw
 * string.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysFightReward
	{
		
        public uint unikey;
        public int diam_reward;  // 钻石奖励
        public int gold_reward;  // 铜钱奖励
        public int arena_reward;  // 竞技场
        public string goods_reward;  // 物品
	}
}
