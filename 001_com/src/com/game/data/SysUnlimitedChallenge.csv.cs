/*
 * Plain record of public fields with no logic; group is a byte, reward is a jagged uint array and
 * show_effect is a flat one.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysUnlimitedChallenge
    {
        public uint unikey;
        public uint id;
        public byte group;
        public string name;
        public uint map;
        public uint monster;
        public uint[][] reward;
        public uint[] show_effect;
    }
}
