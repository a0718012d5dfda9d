/*
 * Holds a quality_name string, uint probability, attr_percent and effect_id values, and a jagged
 * uint cost array.
 */
using UnityEngine;

namespace com.game.data
{
	public class SysStarCarveVo
	{
		public uint unikey;
		public uint id;
		public string quality_name;
		public uint probability;
		public uint attr_percent;
		public uint effect_id;
		public uint[][] cost;
	}
}
