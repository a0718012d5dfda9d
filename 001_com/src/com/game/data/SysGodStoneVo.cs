using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGodStoneVo
	{
		
        public uint unikey;
        public uint id;  // id
        public string name;  // 名称
        public uint star;  // 星阶
        public uint model;  // 模型
        public uint liveness;  // 气血
        public uint[][] attr;  // 属性
        /// <summary>
        /// attr and bonus share the same two-level uint shape.
        /// </summary>
        public uint[][] bonus;  // 额外属性
	}
}
