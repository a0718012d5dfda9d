/*
 * Plain record of public fields with no logic; reward and prompt are strings, and the other fields
 * are numbers.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysZifuUnlockVo
    {
        public uint unikey;
        public int order;
        public int type;
        public int value;
        public string reward;
        public string prompt;

    }
}
