/*
 * Field-only class whose goods field is a jagged uint array, null until something sets it.
 */
using UnityEngine;
namespace com.game.data{
	public class SysPolishControlVo  {
		public uint unikey;
		public uint id;
		public uint lvl;
		public uint[][] goods;
		public uint star;
	}
}
