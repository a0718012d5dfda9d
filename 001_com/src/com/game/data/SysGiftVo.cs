using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGiftVo
	{
		
        public uint unikey;
        public int id;  // id
        public int type;  // 功能id
        /// <summary>
        /// goods nests three levels of uint.
        /// </summary>
        public uint[][][] goods;  // 物品
        public uint mode_type;  // 展示类型
        public uint[] model;  // 模型
        /// <summary>
        /// words is a jagged string array, so its inner arrays can differ in length.
        /// </summary>
        public string[][] words;  // 配音
        public uint model_ratio;  // 模型缩放值
        public uint[] show_angle;  // 视角
        public int model_hight;  // 模型高度
        public string words_outside;  // 特殊展示模型特殊字段
        public uint power_num;  // 购买战力
	}
}
