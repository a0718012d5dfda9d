/*
 * Plain record of public fields with no logic; fetter_add nests uint arrays three levels deep, and
 * evolution nests them two levels deep.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTrumpFetter
    {
        public uint unikey;
        public uint id;
        public uint[] fetter_trump;
        public uint[][] evolution;
        public uint[][][] fetter_add;

    }
}
