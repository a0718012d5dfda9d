using System;
using XLua;

namespace com.game.data
{
    [Hotfix]
    [Serializable]
    public class SysForest
    {
        public uint unikey;
        /// <summary>
        /// All rewards are signed ints, so negative values are accepted.
        /// </summary>
        public int type;  // 类型
        public string desc;  // 描述
        public int icon;  // 图标
        public int pro;  // 修为
        public int repu;  // 声望
        public int gold;  // 奖励铜钱
        public int time;  // 时间
    }
}
