/*
 * Plain record of public fields with no logic; reward and describe are strings, and the remaining
 * fields are numbers.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysVipInfoVo
    {
        public uint unikey;
        public int id;
        public int vip;
        public string describe;
        public int exp;
        public string reward;
        public int diam_bonus;

    }
}
