/*
 * Plain record of public fields with no logic. show_item nests uint arrays three levels deep, and
 * each level is jagged and null until assigned. goods, by contrast, is a plain string.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysThroughVo
    {
        public uint unikey;
        public int id;
        public int map_id;
        public string name;
        public int show;
        public int stage;
        public int layer;
        public int next;
        public string goods;
        public uint[][][] show_item;
        public int spirit_point;
        public int soul_point;
        public int rec_ability;

    }
}
