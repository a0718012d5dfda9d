/*
 * Plain [Serializable] record of public fields with no logic; apart from unikey and id, each field
 * is a string.
 */
using System;
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Serializable]
    public class SysTreasure
    {
        public uint unikey;
        public int id;
        public string place;
        public string award;
        public string order;
        public string other_award;

    }
}
