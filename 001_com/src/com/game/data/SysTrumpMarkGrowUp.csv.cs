/*
 * Plain record of public fields with no logic, with one int field for each quality suffix from 1
 * to 4.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTrumpMarkGrowUpVo
    {
        public uint unikey;
        public int level;
        public int quality_1;
        public int quality_2;
        public int quality_3;
        public int quality_4;

    }
}
