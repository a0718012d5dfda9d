/*
 * Plain record of public fields with no logic. The [Serializable] attribute lets serializers that
 * honour it, such as Unity's, store the class. Any field left unassigned keeps 0 or null.
 */
using System;
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Serializable]
    public class SysSummonBossVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int monster;
        public int map;
        public int type;
        public int summon_price;
        public string summon_reward;
        public string first_reward;
        public int summon_time;
        public int live_time;
        public string drop_debris;

    }
}
