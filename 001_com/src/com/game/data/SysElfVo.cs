using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysElfVo
	{
		
        public uint unikey;
        public uint id;  // 现妖灵ID
        public string name;  // 名称
        /// <summary>
        /// qlty is a byte, limiting quality values to 0 through 255.
        /// </summary>
        public byte qlty;  // 品质
        public uint initial;  // 初始
        public uint max;  // 属性上线
        public uint type;  // 类型
        public int model;  // 模型
        public int print;  // 形象
        public int pic;  // 头像
        public int compound_soul;  // 合成消耗元魄
        public int soul_id;  // 合成消耗元魄道具ID
        public uint[][] att;  // 洗练属性
        /// <summary>
        /// star is a three-level array, while att and add_star use two levels.
        /// </summary>
        public uint[][][] star;  // 升星属性
        public int model_show;  // 特殊模型id 
        public int height_show;  // 模型高度
        public uint[][] add_star;  // 升星所需物品
        public int effect;  // 特效id
        public string bone_path;  // 点击挂点
        public int skill;  // 技能
        public int item_id;  // 现妖灵碎片id
	}
}
