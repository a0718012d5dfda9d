/*
 * Keyed by unikey, holds a jagged uint reward array that stays null until set.
 */
using UnityEngine;
namespace com.game.data{
	public class SysResourceDomainReward  {
		public uint unikey;
		public uint[][] reward;
	}
}
