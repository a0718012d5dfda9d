/*
 * Field-only class: text, name and action strings, uint icon and effect, and a jagged uint target
 * array.
 */
using UnityEngine;

namespace com.game.data
{
	public class SysSpecialTaskVo
	{
		public uint unikey;
		public string text;
		public string name;
		public uint icon;
		public string action;
		public uint effect;
		public uint[][] target;
	}
}
