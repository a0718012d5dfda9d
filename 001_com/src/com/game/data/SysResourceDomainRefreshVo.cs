/*
 * Two uint values, add and cost_time, keyed by unikey, with no methods.
 */
using UnityEngine;
namespace com.game.data{
	public class SysResourceDomainRefreshVo  {
		public uint unikey;
		public uint add;
		public uint cost_time;
	}
}
