/*
 * Keys a byte id to a jagged uint reward array; it has no behaviour.
 */
using UnityEngine;
namespace com.game.data{
	public class SysSideWeeklyVo  {
		public uint unikey;
		public byte id;
		public uint[][] reward;
	}
}
