/*
 * Plain record of public fields with no logic; goods, fail_add and att are flat int arrays, each
 * null until assigned.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysWingAwakeVo
    {
        public uint unikey;
        public int id;
        public int lvl;
        public int pro;
        public int[] goods;
        public int length;
        public int[] fail_add;
        public int add;
        public int[] att;

    }
}
