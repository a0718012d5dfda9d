/*
 * Plain record of public fields with no logic; need_goods is a flat uint array, and every number
 * is unsigned.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWeaponForgeVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint need_exp;
        public uint need_soul;
        public uint add_exp;
        public uint[] need_goods;

    }
}
