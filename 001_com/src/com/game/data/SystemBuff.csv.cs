/*
 * Plain [Serializable] record of public fields with no logic; name and desc are strings.
 */
using System;
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Serializable]
    public class SystemBuffVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string name;
        public string desc;

    }
}
