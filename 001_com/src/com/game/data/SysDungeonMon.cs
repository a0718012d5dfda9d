/*
 * Pairs a dungeon map_id with its list, which is kept as a raw string.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysDungeonMon
	{
		
        public uint unikey;
        public int map_id;  // 副本ID
        public string list;  // 特效怪列表
	}
}
