using XLua;

namespace com.game.data
{
    [Hotfix]
	public class SysHellBoss
	{
		
        public uint unikey;
        public uint map;  // 副本id
        public uint cost;  // 挑战消耗
        public uint monster;  // 最后一级Boss ID
        /// <summary>
        /// Both reward fields are two-level uint arrays with independent inner lengths.
        /// </summary>
        public uint[][] reward_1;  // 最低奖励
        public uint[][] reward_2;  // 首次奖
	}
}
