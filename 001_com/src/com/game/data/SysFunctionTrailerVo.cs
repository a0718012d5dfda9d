using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysFunctionTrailerVo
	{
		
        public uint unikey;
        public uint id;  // ID
        public int lvl;  // 等级
        public uint condition;  // 条件
        public uint type;  // 条件类型
        public uint[] reward;  // 奖励
        public string title;  // 功能名称
        public string explain;  // 功能介绍
        public string show_id;  // 预览图片
        /// <summary>
        /// show_type is a byte, so its values run from 0 to 255.
        /// </summary>
        public byte show_type;  // 预览类型
        public uint[] model_ratio;  // 模型缩放系数
        /// <summary>
        /// show_angle is a jagged int array, while model_ratio is a flat uint array.
        /// </summary>
        public int[][] show_angle;  // 视角
        public int[] tips_id;  // 测试特性功能
        public int[] model_height;  // 模型高度
	}
}
