/*
 * Holds an int money and two uint arrays, diam and gold, each null until assigned.
 */
using UnityEngine;
namespace com.game.data{
	public class SysPriceVo  {
		public uint unikey;
		public int money;
		public uint[] diam;
		public uint[] gold;
	}
}
