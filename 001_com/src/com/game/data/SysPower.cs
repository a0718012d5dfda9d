/*
 * Field-only class of int codes plus the strings name, attr and formula; nothing here parses those
 * strings or checks their contents.
 */
using UnityEngine;

namespace com.game.data
{
	public class SysPower
	{
		public uint unikey;
		public int id;
		public string name;
		public int big_icon;
		public int down_icon;
		public int icon;
		public int quality;
		public int color;
		public int type;
		public string attr;
		public int self_exp;
		public int exp_ratio;
		public int suit;
		public string formula;
	}
}
