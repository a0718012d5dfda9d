/*
 * Plain record of three uint fields with no logic.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTrumpAssistSpaceVo
    {
        public uint unikey;
        public uint lvl;
        public uint space;

    }
}
