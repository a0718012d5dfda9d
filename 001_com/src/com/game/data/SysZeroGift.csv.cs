/*
 * Plain record of public fields with no logic; model is a flat uint array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysZeroGiftVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public string name;
        public uint model_type;
        public uint[] model;

    }
}
