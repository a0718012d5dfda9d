/*
 * Plain record of public fields with no logic. Every numeric field is unsigned, so none can be
 * negative. str_add and soul_goods are jagged uint arrays, while str, att and soul_att are flat
 * ones.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWeaponChangeVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint job;
        public uint icon;
        public uint resource_id;
        public uint print;
        public uint[] att;
        public uint soul_id;
        public uint compound_soul;
        public uint[] str;
        public uint[][] str_add;
        public uint pro;
        public uint[][] soul_goods;
        public uint[] soul_att;
        public uint skin_effect;
    }
}
