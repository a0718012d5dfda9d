/*
 * Field-only class: section, goods_re and goods_up strings alongside the int fields gold_re and
 * gold_up.
 */
using UnityEngine;
namespace com.game.data{
	public class SysRefineryVo {
		public uint unikey;
		public int id;
		public string section;
		public string goods_re;
		public int gold_re;
		public string goods_up;
		public int gold_up;
	}
}
