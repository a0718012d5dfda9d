/*
 * Plain record of three numeric fields with no logic.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTrumpGropUp
    {
        public uint unikey;
        public int level;
        public int golds;

    }
}
