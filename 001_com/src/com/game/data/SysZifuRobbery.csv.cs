/*
 * Plain record of four numeric fields with no logic.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysZifuRobberyVo
    {
        public uint unikey;
        public int lvl_gap;
        public int exp_ratio;
        public int gold_ratio;

    }
}
