/*
 * Field-only class; name is a string array, order and point are bytes limited to 0 to 255, and
 * special_reward is jagged.
 */
using UnityEngine;
namespace com.game.data
{
	public class SysSideActivityVo
	{
		public uint unikey;
		public uint id;
		public byte order;
		public string[] name;
		public string icon;
		public string time_desc;
		public byte point;
		public uint gift_bonus;
		public uint[][] special_reward;
	}
}
