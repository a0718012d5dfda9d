/*
 * Plain record of public fields with no logic; type and subtype are bytes, so they hold only 0
 * through 255.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysTreasurePreview
    {
        public uint unikey;
        public uint id;
        public byte type;
        public byte subtype;

    }
}
