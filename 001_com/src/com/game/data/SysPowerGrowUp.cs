/*
 * Pairs a unikey with an int level and an int exp value; there are no methods.
 */
using UnityEngine;

namespace com.game.data
{
	public class SysPowerGrowUp
	{
		public uint unikey;
		public int level;
		public int exp;
	}
}
