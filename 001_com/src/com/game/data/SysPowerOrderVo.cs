/*
 * Holds an int id and three strings, order, reward and desc, which are stored as they are,
 * unparsed.
 */
using UnityEngine;

namespace com.game.data
{
	public class SysPowerOrderVo
	{
		public uint unikey;
		public int id;
		public string order;
		public string reward;
		public string desc;
	}
}
