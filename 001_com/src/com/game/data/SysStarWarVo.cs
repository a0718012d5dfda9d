/*
 * Holds a byte id, jagged reward and path arrays, and a bool limit that is false until set.
 */
using UnityEngine;
namespace com.game.data{
	public class SysStarWarVo  {
		public uint unikey;
		public byte id;
		public string name;
		public int type;
		public uint target;
		public uint[][] reward;
		public uint[][] path;
		public bool limit;
	}
}
