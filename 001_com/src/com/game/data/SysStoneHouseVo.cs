/*
 * Holds only a unikey and a jagged uint item array.
 */
using UnityEngine;

namespace com.game.data{
	public class SysStoneHouseVo {
		public uint unikey;
		public uint[][] item;
	}
}
