/*
 * Plain record of public fields with no logic; contents and intro are strings, and effect_skill is
 * an int.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTrumpSuit
    {
        public uint unikey;
        public string name;
        public int icon;
        public string intro;
        public int type;
        public string contents;
        public int effect_skill;

    }
}
