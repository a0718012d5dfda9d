/*
 * Plain record of three uint fields with no logic.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTaskOrderVo
    {
        public uint unikey;
        public uint id;
        public uint order;

    }
}
