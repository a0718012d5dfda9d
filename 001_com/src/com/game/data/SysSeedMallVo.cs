/*
 * Marked [System.Serializable]; apart from the uint unikey, each of its public fields is an int or
 * a string.
 */
using UnityEngine;
namespace com.game.data{
	[System.Serializable]
	public class SysSeedMallVo  {
		public uint unikey;
		public int id;
		public int type;
		public string name;
		public int money;
		public int price;
		public int buy_max;
		public int queue;
	}
}
