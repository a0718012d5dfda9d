/*
 * Plain record of public fields with no logic; condition and reward are jagged uint arrays, so
 * none of their values can be negative.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTeamTaskVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint map;
        public string describe;
        public uint[][] condition;
        public uint[][] reward;
    }
}
