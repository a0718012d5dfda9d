/*
 * Six public uint fields keyed by unikey, with no behaviour or validation of their ranges.
 */
using UnityEngine;
namespace com.game.data{
	public class SysPolishVo  {
		public uint unikey;
		public uint id;
		public uint attr;
		public uint star;
		public uint color;
		public uint value;
	}
}
