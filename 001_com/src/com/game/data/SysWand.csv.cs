/*
 * Plain [Serializable] record of public fields with no logic; prize is a string, and the other
 * fields are numbers.
 */
using System;
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Serializable]
    public class SysWandVo
    {
        public uint unikey;
        public int lvl;
        public int wand_count;
        public string prize;

    }
}
