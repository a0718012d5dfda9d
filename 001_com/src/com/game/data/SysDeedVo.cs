/*
 * Holds one deed row as public fields. XLua's Hotfix attribute lets Lua patch the class, and
 * Serializable lets serializers handle it.
 */
using System;
using XLua;

namespace com.game.data
{
    [Hotfix]
    [Serializable]
    public class SysDeedVo
    {
        public uint unikey;
        public int id;  // /ID
        public int lvl;  // 等级
        public int lvl_limit;  // 上限
        public int item_id;
        public string name;  // 功德名字
        public int type;  // 类型
        public string val;  // 属性{类型;数值}
        public int vip_lvl;  // VIP
        public int money;  // 消耗元宝
    }
}
