/*
 * Plain record of public fields with no logic; goods_re1 to goods_re3 are separate flat uint
 * arrays, each null until assigned.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWardrobeStr
    {
        public uint unikey;
        public uint id;
        public uint exp;
        public uint[] goods_re1;
        public uint[] goods_re2;
        public uint[] goods_re3;
        public uint gold_re;
    }
}
