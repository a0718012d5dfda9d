/*
 * Plain record of public fields with no logic; show and map_show are bools that stay false when
 * unassigned.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTransPosVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int sub_type;
        public int level;
        public string name;
        public bool show;
        public uint effect;
        public bool map_show;

    }
}
