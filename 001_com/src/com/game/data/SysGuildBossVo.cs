/*
 * Holds one guild boss row. show_reward is a string, while boss, map, level and active_value are
 * ints.
 */
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildBossVo
	{
		
        public uint unikey;
        public int id;  // 组ID
        public int boss;  // 门派BOSSID
        public int map;  // 门派副本
        public int active_value;  // 获得活跃度
        public string show_reward;  // 显示奖励
        public int level;  // 授课等级
	}
}
