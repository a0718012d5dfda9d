/*
 * Plain record of four public fields with no logic.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTianGongVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int lvl;

    }
}
