/*
 * Serializable class with exactly the same fields and types as SysRefine; goods is likewise a raw
 * string.
 */
using UnityEngine;

namespace com.game.data
{
	[System.Serializable]
	public class SysRefineVo
	{
		public uint unikey;
		public int lvl;
		public int value;
		public int fake_pro;
		public int money;
		public string goods;
	}
}
