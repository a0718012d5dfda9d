/*
 * Holds an int id, name, lvl, number and star, plus an int icon array.
 */
using UnityEngine;
namespace com.game.data{
	public class SysStrongerVo  {
		public uint unikey;
		public int id;
		public string name;
		public int lvl;
		public int number;
		public int[] icon;
		public int star;
	}
}
