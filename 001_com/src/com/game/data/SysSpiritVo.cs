/*
 * Field-only class; att_name, next and lvl_need are ints, while need_item and attr are kept as
 * unparsed strings.
 */
using UnityEngine;
namespace com.game.data{
	public class SysSpiritVo  {
		public uint unikey;
		public int id;
		public int level;
		public string level_name;
		public int step;
		public string step_name;
		public int att_name;
		public int next;
		public int spirit_point;
		public string need_item;
		public int lvl_need;
		public string attr;
	}
}
