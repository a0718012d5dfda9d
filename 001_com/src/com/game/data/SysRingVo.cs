/*
 * Holds a uint id and five uint arrays: base_attr, base_grow, special_attr, special_grow and cost.
 */
using UnityEngine;

namespace com.game.data{
	public class SysRingVo {
		public uint unikey;
		public uint id;
		public uint[] base_attr;
		public uint[] base_grow;
		public uint[] special_attr;
		public uint[] special_grow;
		public uint[] cost;
	}
}
