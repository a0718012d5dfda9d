/*
 * Plain record of four public fields with no logic; value is a string.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    public class SysVipDroitVo
    {
        public uint unikey;
        public int type;
        public int vip;
        public string value;

    }
}
