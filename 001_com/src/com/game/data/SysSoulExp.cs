/*
 * Holds color, lvl and exp as three uint values keyed by unikey.
 */
using UnityEngine;
namespace com.game.data{
	public class SysSoulExp {
		public uint unikey;
		public uint color;
		public uint lvl;
		public uint exp;
	}
}
