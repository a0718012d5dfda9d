/*
 * Holds only a unikey and a uint exp value; there is nothing else.
 */
using UnityEngine;
namespace com.game.data{
	public class SysResourceDomainLvlVo  {
		public uint unikey;
		public uint exp;
	}
}
