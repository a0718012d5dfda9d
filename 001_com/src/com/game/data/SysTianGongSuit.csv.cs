/*
 * Plain record of public fields with no logic; group and effect are strings rather than arrays.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTianGongSuitVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string group;
        public string effect;
        public int fight_point;

    }
}
