/*
 * Plain record of public fields with no logic; reward is a jagged uint array, while condition and
 * show_id are strings.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWingSendVo
    {
        public uint unikey;
        public int type;
        public uint id;
        public int lvl;
        public string condition;
        public uint[][] reward;
        public string title;
        public string reward_explain;
        public string receive_explain;
        public string show_id;

    }
}
