/*
 * Holds a byte id and rank, a name string and a uint reward.
 */
using UnityEngine;
namespace com.game.data{
	public class SysSideJobVo {
		public uint unikey;
		public byte id;
		public string name;
		public byte rank;
		public uint reward;
	}
}
