/*
 * Plain record of public fields with no logic; every field except name and name_to is an unsigned
 * int, so none can be negative.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysUpgrade
    {
        public uint unikey;
        public uint id;
        public uint guide_type;
        public string name;
        public string name_to;
        public uint guide_to;
        public uint level;
        public uint time;
        public uint role_level;
        public uint task_type;

    }
}
