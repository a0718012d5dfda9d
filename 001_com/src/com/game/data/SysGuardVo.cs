using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuardVo
    {
        public uint unikey;
        public int id;  // id
        public string name;  // 名称
        public int model;  // 模型
        public int print;  // 模型
        public int effect;  // 特效
        public int lvl;  // 等级限制
        public int previous;  // 前面护法
        /// <summary>
        /// Both attribute fields are raw strings, unlike the array attributes in SysGuardAdvance.
        /// </summary>
        public string attr;  // 属性
        public string equiped_attr;  // 配备属性
        public int price;  // 听命b
        public int height;  // 模型显示
    }
}
