/*
 * Plain record of public fields with no logic; pet_attr and role_attr are jagged uint arrays.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTrumpAssistVo
    {
        public uint unikey;
        public uint lvl;
        public uint[] unlock;
        public uint[][] pet_attr;
        public uint[][] role_attr;

    }
}
