/*
 * Plain record of public fields with no logic; attr, attr_2, condition and border_color are
 * strings, and an unassigned last_time stays 0.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTitleVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string name;
        public string intro;
        public int res_id;
        public string border_color;
        public string attr;
        public string attr_2;
        public int capacity;
        public string condition;
        public int last_time;

    }
}
