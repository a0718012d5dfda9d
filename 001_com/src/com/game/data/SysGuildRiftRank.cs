/*
 * Holds one guild rift rank row: a rank with a jagged reward array.
 */
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildRiftRank
	{
		public uint unikey;
        public uint rank;  // 名次
        public uint[][] reward;  // 奖励
	}
}
