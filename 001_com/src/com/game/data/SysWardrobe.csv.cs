/*
 * Plain record of public fields with no logic. color and order are bytes limited to 0 through 255,
 * and is_show_anyway defaults to false. att_2, star_att and enchant are jagged uint arrays that
 * stay null until assigned.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWardrobeVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint job;
        public uint icon;
        public byte color;
        public byte order;
        public uint resource_id;
        public uint print;
        public uint type;
        public uint[] att;
        public uint[][] att_2;
        public uint[] str;
        public uint[][] star_att;
        public uint renew;
        public uint[][] enchant;
        public uint skin_effect;
        public bool is_show_anyway;
        public uint piece;

    }

}
