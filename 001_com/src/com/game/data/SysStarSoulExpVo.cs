/*
 * Pairs a signed level and percent with an unsigned exp value.
 */
using UnityEngine;
namespace com.game.data{
	public class SysStarSoulExpVo {
		public uint unikey;
		public int level;
		public uint exp;
		public int percent;
	}
}
