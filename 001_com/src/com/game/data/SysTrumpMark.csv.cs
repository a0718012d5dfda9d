/*
 * Plain record of public fields with no logic; value is held as a string, while attr and power are
 * ints.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTrumpMarkVo
    {
        public uint unikey;
        public int id;
        public int attr;
        public string name;
        public string value;
        public int lvl_limit;
        public int quality;
        public int power;

    }
}
