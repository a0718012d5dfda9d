/*
 * Holds one exchange row. rewarditemid, higheritemid and needs are raw strings, and Serializable
 * lets the type pass through serializers.
 */
using System;
using XLua;

namespace com.game.data
{
    [Hotfix] 
    [Serializable]
    public class SysExchangeVo
    {
        public uint unikey;
        public int id;  // 兑换序列
        public int type;  // 兑换类型
        public string rewarditemid;  // 兑换的目标ID
        public string higheritemid;  // 加送的目标ID列表
        public string needs;  // 消耗的物品
        public int limit;  // 购买上限，0为无限
    }
}
