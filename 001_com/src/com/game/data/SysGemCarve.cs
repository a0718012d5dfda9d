/*
 * Holds one gem carve row: an id and its goods array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGemCarve
	{
		
        public uint unikey;
        public uint id;  // 雕琢ID
        public uint[] goods;  // 消耗道具
	}
}
