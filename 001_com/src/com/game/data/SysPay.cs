/*
 * Field-only class: a uint unikey plus nine public int and string values, with no methods or
 * checks.
 */
using UnityEngine;
namespace com.game.data{
	public class SysPay  {
		public uint unikey;
		public int type;
		public string name;
		public int money;
		public int diamond;
		public int icon;
		public int hot;
		public int doublebonus;
		public int bonus;
		public int pay_mode;
	}
}
