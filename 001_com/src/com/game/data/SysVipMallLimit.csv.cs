/*
 * Plain [Serializable] record of public fields with no logic; every field after unikey is a
 * string.
 */
using System;
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Serializable]
    public class SysVipMallLimitVo
    {
        public uint unikey;
        public string pos1;
        public string pos2;
        public string pos3;
        public string alternate;

    }
}
