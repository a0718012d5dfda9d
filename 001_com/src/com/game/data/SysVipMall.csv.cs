/*
 * Plain record of public fields with no logic, marked [Serializable] so that serializers honouring
 * the attribute can store it. former_price, curr_price and buy_max are ints, while avatar,
 * buy_group and show_time stay strings.
 */
using System;
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Serializable]
    public class SysVipMallVo
    {
        public uint unikey;
        public int type;
        public int id;
        public string name;
        public int icon_big;
        public int money;
        public int former_price;
        public int curr_price;
        public int mark;
        public int buy_max;
        public int queue;
        public int giving;
        public int small_type;
        public string avatar;
        public string buy_group;
        public string show_time;

    }
}
