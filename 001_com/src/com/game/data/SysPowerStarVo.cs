/*
 * Field-only class; cost and reward are plain strings, and nothing here parses them or relates
 * them to the int fields.
 */
using UnityEngine;

namespace com.game.data
{
	public class SysPowerStarVo
	{
		public uint unikey;
		public int id;
		public int type;
		public int rate;
		public string name;
		public string info;
		public int res;
		public string cost;
		public string reward;
		public string desc;
	}
}
