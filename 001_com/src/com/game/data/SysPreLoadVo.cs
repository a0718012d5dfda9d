/*
 * Maps a unikey and a uint id to a single ui string; it has no behaviour.
 */
using UnityEngine;
namespace com.game.data{
	public class SysPreLoadVo  {
		public uint unikey;
		public uint id;
		public string ui;
	}
}
