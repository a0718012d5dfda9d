/*
 * Holds a uint type, a flat icon array and a reward array three levels deep.
 */
using UnityEngine;
namespace com.game.data{
	public class SysSevenDayRewardVo  {
		public uint unikey;
		public uint type;
		public uint[] icon;
		public uint[][][] reward;
	}
}
