/*
 * Serializable field-only class of hole, rate, use_item, need_lvl and cost ints.
 */
using System;

namespace com.game.data
{
    [Serializable]
    public class SysOpenHoleVo
    {
        public uint unikey;
        public int hole;
        public int rate;
        public int use_item;
        public int need_lvl;
        public int cost;
    }
}
