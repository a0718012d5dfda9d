/*
 * Field-only class of mostly uint values; attr and base_attr are jagged arrays and need, cost and
 * show_angle flat ones, all null until assigned.
 */
using UnityEngine;
namespace com.game.data{
	public class SysRoleRebirthVo {
		public uint unikey;
		public uint id;
		public uint gold;
		public uint level;
		public uint power;
		public uint[][] attr;
		public uint[] need;
		public string name;
		public uint[][] base_attr;
		public uint[] cost;

		public uint model;

		public uint model_ratio;

		public uint[] show_angle;

		public uint model_hight;
	}
}
