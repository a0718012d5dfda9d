using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGrowTaskVo
	{
		
        public uint unikey;
        public int id;  // ID
        public string name;  // 任务名称
        public int[] icon;  // 任务icon
        public int type;  // 完成条件类型
        public int level;  // 等级要求
        public int next;  // 后续任务
        /// <summary>
        /// condition and reward stay raw strings, while icon is an int array.
        /// </summary>
        public string condition;  // 完成条件
        public string reward;  // 完成奖励
        public string dec;  // 任务追踪文本
        public int jump_ui;  // 跳转功能
	}
}
