/*
 * Plain record of public fields with no logic; goods_reward is a string, while gold_reward is an
 * int.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTopFightRewardVo
    {
        public uint unikey;
        public int type;
        public string name;
        public int id;
        public int gold_reward;
        public string desc;
        public string goods_reward;

    }
}
