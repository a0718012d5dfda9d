/*
 * Holds one guide row. condition, guide_describe and talk stay as raw strings, and other code must
 * interpret them.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuideVo
	{
		
        public uint unikey;
        public int guideID;  // 引导ID
        public int trigger_type;  // 功能ID
        public string condition;  // 会话类型（显示）
        public int guide_type;  // 会话类型号（方向）
        public string guide_describe;  // 专属名（不太重要）
        public string talk;  // 引导流程
	}
}
