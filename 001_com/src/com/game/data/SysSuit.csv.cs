/*
 * Plain record of public fields with no logic; goods and suit_att are jagged int arrays, so their
 * rows can differ in length, and both stay null until assigned.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysSuitVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public int color;
        public uint star;
        public int[][] goods;
        public int att;
        public int[][] suit_att;

    }
}
