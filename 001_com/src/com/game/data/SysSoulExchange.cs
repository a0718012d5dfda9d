/*
 * Holds id, type and material as uint values; there are no methods.
 */
using UnityEngine;
namespace com.game.data{
	public class SysSoulExchange {
		public uint unikey;
		public uint id;
		public uint type;
		public uint material;
	}
}
