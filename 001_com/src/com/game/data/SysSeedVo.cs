/*
 * Serializable field holder; normal_gains and rate_gains are unparsed strings, while lvl,
 * exp_reward and mature_time are ints.
 */
using UnityEngine;

namespace com.game.data{
	[System.Serializable]
	public class SysSeedVo {
		public uint unikey;
		public int id;
		public string name;
		public string desc;
		public int lvl;
		public string normal_gains;
		public string rate_gains;
		public int exp_reward;
		public int mature_time;
	}
}
