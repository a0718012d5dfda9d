/*
 * Field-only class; desc and goods_reward are both plain strings.
 */
namespace com.game.data
{
    public class SysLuandouRankRewardVo
    {
        public uint unikey;
        public int id;
        public string desc;
        public string goods_reward;
    }
}
