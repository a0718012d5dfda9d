/*
 * Plain record of public fields with no logic; form and effect are flat uint arrays.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWardrobeSuit
    {
        public uint unikey;
        public uint id;
        public uint job;
        public string name;
        public uint[] form;
        public uint[] effect;

    }
}
