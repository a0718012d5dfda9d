/*
 * Three uint values, color, cost and icon, keyed by unikey.
 */
using UnityEngine;
namespace com.game.data{
	public class SysSoulColor {
		public uint unikey;
		public uint color;
		public uint cost;
		public uint icon;
	}
}
