/*
 * Plain record of four numeric public fields with no logic.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTianGongGrowUpVo
    {
        public uint unikey;
        public int level;
        public int exp;
        public int ratio;

    }
}
