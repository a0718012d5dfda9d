/*
 * Holds one elf skill row: an elf_team int array and a type.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysElfSkillVo
	{
		
        public uint unikey;
        public int[] elf_team;  // 妖灵配置组合
        public uint type;  // 技能类型
	}
}
