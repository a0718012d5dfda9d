using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysDungeonRewardVo
    {
        public uint unikey;
        public int map_id;  // 副本id
        public int role_exp;  // 经验
        public int trump_exp;  // 元神经验
        public int gold_reward;  // 通关铜钱
        public string first_goods;  // 首次通关奖励
        /// <summary>
        /// Reward fields mix three-level uint arrays and raw strings, so each level must be indexed
        /// and null-checked separately.
        /// </summary>
        public uint[][][] reward_show;  // 星级显示奖励
        public int first_soul;  // 首次元神
        public int is_draw;  // 荣耀代表领奖衣
        public uint[][][] goods_reward1;  // 道具奖励1
        public uint[][][] goods_reward2;  // 道具奖励2
        public uint[][][] goods_reward3;  // 道具奖励3
        public string show;  // 显示奖励
        public string mon_info;  // 怪物
        public string ext_goods;  // 额外奖励额外奖

    }
}
