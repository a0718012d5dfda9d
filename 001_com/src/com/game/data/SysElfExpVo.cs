/*
 * Holds one elf experience row: a key plus an exp total.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysElfExpVo
	{
		
        public uint unikey;
        public int exp;  // 经验总值
	}
}
