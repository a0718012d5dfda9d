/*
 * Holds one guild level row. Both member caps are ushort, so each is limited to the range 0 to
 * 65535.
 */
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildLevelVo{
        public uint unikey;
        public int level;  // 等级
        public int need_fund;  // 所需创建资金
        public int need_gold;  // 所需铜钱
        public ushort max_member;  // 最大成员数
        public ushort max_elite;  // 最大精英数
        public uint consume_fund;  // 升级单次消耗资金
    }
}
