/*
 * Plain record of public fields with no logic; interval is held as a string, not as a number.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTipsVo
    {
        public uint unikey;
        public int lvl;
        public string interval;
        public string content;
        public string tips;

    }
}
