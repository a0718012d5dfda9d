/*
 * Holds one guide product row: a guide_type and its guide_to string.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuideProduct
	{
		
        public uint unikey;
        public int guide_type;  // 指引类型（可跳转的都记0）
        public string guide_to;  // 引导到哪里（按钮名）
	}
}
