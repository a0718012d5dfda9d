/*
 * Holds one guild goal reward row: an id and a reward array.
 */
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildGoalReward
    {
        public uint unikey;
        public int id;  // id
        public uint[] reward;  // 奖励
    }
}
