/*
 * Holds one guide limit row. start_npc is unsigned, while ID and lvl are signed ints.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuideLimitVo
	{
		
        public uint unikey;
        public int ID;  // ID
        public int lvl;
        public uint start_npc;  // 出发npc
        public string name;  // 主事件名称
        public string rules;  // （不在此处）
	}
}
