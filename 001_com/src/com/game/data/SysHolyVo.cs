using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysHolyVo
    {
        public uint unikey;
        public uint id;  // id
        public string name;  // 名称
        public uint model;  // 模型
        public uint print;  // 模型
        public uint pic;  // 图片
        public uint[][] att;  // 属性
        /// <summary>
        /// using_att is flat while att is two-level; both are unsigned.
        /// </summary>
        public uint[] using_att;  // 上阵属性
        public string word;  // 祝词
        public string des;  // 描述
        public uint qlty;  // 品质
    }
}
