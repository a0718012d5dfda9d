/*
 * Holds daily and win as jagged uint arrays, kill three levels deep and title as a flat array.
 */
using UnityEngine;

namespace com.game.data
{
	public class SysSiegeRewardVo
	{
		public uint unikey;
		public byte id;
		public uint[][] daily;
		public uint[][] win;
		public uint[][][] kill;
		public uint[] title;
	}
}
