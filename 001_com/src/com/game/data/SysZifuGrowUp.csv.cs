/*
 * Plain record of numeric public fields with no logic; unikey is unsigned, and the rest are signed
 * ints.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysZifuGrowUpVo
    {
        public uint unikey;
        public int level;
        public int exp;
        public int exp_reward;
        public int gold_reward;
        public int cost;

    }
}
