/*
 * Plain record of public fields with no logic. recycle and show_name default to false. Unsigned
 * fields such as print, angle and collect_time cannot go below 0. data, text and action are
 * strings.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTrapVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int type;
        public int subType;
        public int delay;
        public int interval;
        public int range;
        public string data;
        public int res;
        public uint print;
        public bool recycle;
        public bool show_name;
        public uint model_radio;
        public uint collect_time;
        public string text;
        public uint angle;
        public string action;

    }
}
