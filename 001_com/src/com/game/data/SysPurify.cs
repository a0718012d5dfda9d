/*
 * Field-only class; goods_re, target and goods_tu are jagged uint arrays and goods_hold and effect
 * are flat ones, none initialised here.
 */
using UnityEngine;

namespace com.game.data{
	public class SysPurify {
		public uint unikey;
		public int star;
		public int chance;
		public uint[][] goods_re;
		public uint[] goods_hold;
		public uint[][] target;
		public uint[] effect;
		public int gold;
		public int level;
		public uint[][] goods_tu;
	}
}
