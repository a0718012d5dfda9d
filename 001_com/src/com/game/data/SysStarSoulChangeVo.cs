/*
 * Holds uint pro, pro_add and gold values plus a flat uint goods_re array.
 */
using UnityEngine;
namespace com.game.data{
	public class SysStarSoulChangeVo  {
		public uint unikey;
		public uint id;
		public uint pro;
		public uint pro_add;
		public uint[] goods_re;
		public uint gold;
	}
}
