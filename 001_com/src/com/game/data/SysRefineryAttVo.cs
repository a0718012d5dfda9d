/*
 * Holds an int id and a single refinery string, which nothing here parses.
 */
using UnityEngine;

namespace com.game.data
{
	public class SysRefineryAttVo
	{
		public uint unikey;
		public int id;
		public string refinery;
	}
}
