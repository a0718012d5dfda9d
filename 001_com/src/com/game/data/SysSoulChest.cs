/*
 * Serializable holder whose start_time, end_time, special and today_hot are strings not parsed
 * here; week_hot is an int.
 */
using UnityEngine;
namespace com.game.data{
	[System.Serializable]
	public class SysSoulChest {
		public uint unikey;
		public int id;
		public string start_time;
		public string end_time;
		public string special;
		public int week_hot;
		public string today_hot;
	}
}
