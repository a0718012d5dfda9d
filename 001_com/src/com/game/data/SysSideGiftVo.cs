/*
 * Keys a byte side to a jagged uint gift array, which is null until set.
 */
using UnityEngine;

namespace com.game.data
{
	public class SysSideGiftVo
	{
		public uint unikey;
		public byte side;
		public uint[][] gift;
	}
}
