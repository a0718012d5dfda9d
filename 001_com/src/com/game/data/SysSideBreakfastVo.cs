/*
 * Holds two name strings, sugar_name and salt_name, and five further uint values besides unikey.
 */
using UnityEngine;
namespace com.game.data{
	public class SysSideBreakfastVo {
		public uint unikey;
		public uint id;
		public string sugar_name;
		public string salt_name;
		public uint money;
		public uint base_reward;
		public uint price;
		public uint limit;
	}
}
