/*
 * Plain record of public fields with no logic; map is a flat uint array and stays null until
 * assigned.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTaskConveyVo
    {
        public uint unikey;
        public uint taskId;
        public string name;
        public uint model;
        public uint print;
        public uint model_ratio;
        public uint speed;
        public uint[] map;

    }
}
