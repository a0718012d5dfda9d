/*
 * Has the same goods_re and gold fields as SysStarSoulChangeVo, adds lvl, and makes id, pro and
 * pro_add signed.
 */
using UnityEngine;
namespace com.game.data{
	public class SysStarSoulRefineVo  {
		public uint unikey;
		public int id;
		public int lvl;
		public int pro;
		public int pro_add;
		public uint[] goods_re;
		public uint gold;
	}
}
