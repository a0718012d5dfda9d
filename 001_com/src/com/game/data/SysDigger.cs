/*
 * Holds one digger row: a type, a level and a show array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
	public class SysDigger
	{
		
        public uint unikey;
        public uint type;  // 	type
        public uint lvl;  // 	人物等级
        public uint[] show;
	}
}
