/*
 * Serializable field-only class of id, gold and time ints.
 */
using System;

namespace com.game.data
{
    [Serializable]
    public class SysOnlineBoxOpen
    {
        public uint unikey;
        public int id;
        public int gold;
        public int time;
    }
}
