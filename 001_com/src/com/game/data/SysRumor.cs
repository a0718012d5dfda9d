/*
 * Holds the strings title, format and link, int id, type and beizhu, and a uint pos array.
 */
using UnityEngine;
namespace com.game.data{
	public class SysRumor {
		public uint unikey;
		public int id;
		public int type;
		public string title;
		public string format;

		public string link;
		public int beizhu;
		public uint[] pos;
	}
}
