/*
 * Plain record of public fields with no logic; att, desc and resolve are strings, and direction is
 * an int.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWingChangeVo
    {
        public uint unikey;
        public int id;
        public string att;
        public string desc;
        public int direction;
        public string resolve;

    }
}
