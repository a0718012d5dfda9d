/*
 * Holds price as a jagged uint array and reward as a flat one, both null by default.
 */
using UnityEngine;

namespace com.game.data{
	public class SysRechargeBuyVo {
		public uint unikey;
		public uint id;
		public uint[][] price;
		public uint type;
		public uint[] reward;
		public string desc;
	}
}
