/*
 * Marked [System.Serializable], so serializers honouring that attribute, such as Unity's, can
 * store its public fields; goods is a raw string.
 */
using UnityEngine;

namespace com.game.data
{
	[System.Serializable]
	public class SysRefine
	{
		public uint unikey;
		public int lvl;
		public int value;
		public int fake_pro;
		public int money;
		public string goods;
	}
}
