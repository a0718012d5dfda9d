/*
 * Plain record of public fields with no logic; att is a jagged uint array, and star and
 * star_height are signed ints.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysfameVo
    {
        public uint unikey;
        public uint lvl;
        public uint fame;
        public string title_name;
        public uint res_id;
        public uint[][] att;
        public int star;
        public int star_height;

    }
}
