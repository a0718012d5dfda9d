/*
 * Field-only class; grow is a three-level uint array and cost a jagged one, both null until
 * assigned, beside uint codes and text fields.
 */
using UnityEngine;
namespace com.game.data{
	public class SysSoul {
		public uint unikey;
		public  uint id;
		public string name;
		public  uint type;
		public  string desc;
		public  string upgrade_desc;
		public  uint effect;
		public  uint color;
		public  uint[][][] grow;
		public  uint swallow_exp;
		public  uint lvl_max;
		public  uint next;
		public  uint[][] cost;
	}
}
