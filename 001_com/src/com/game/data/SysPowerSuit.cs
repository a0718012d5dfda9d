/*
 * Holds an id, the strings name, group and effect, and an int fight_point.
 */
using UnityEngine;

namespace com.game.data
{
	public class SysPowerSuit
	{
		public uint unikey;
		public int id;
		public string name;
		public string group;
		public string effect;
		public int fight_point;
	}
}
