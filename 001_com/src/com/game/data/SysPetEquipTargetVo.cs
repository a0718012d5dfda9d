/*
 * Holds a unikey, an id and a uint att array that stays null until assigned.
 */
using UnityEngine;
namespace com.game.data{
	public class SysPetEquipTargetVo  {
		public uint unikey;
		public uint id;
		public uint[] att;
	}
}
