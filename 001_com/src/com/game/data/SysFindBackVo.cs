/*
 * Holds one find-back row. reward is a jagged uint array, and the two diamond costs are kept as
 * separate unsigned fields.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysFindBackVo
	{
		
        public uint unikey;
        public uint id;  // 功能ID
        public string name;  // 找回名称
        public uint[][] reward;  // 奖励
        public uint cost_diam_bind;  // 消费钻石（绑）
        public uint cost_diam;  // 消费钻石
        public uint lvl;  // 需求等级
        public uint times;  // 次数
	}
}
