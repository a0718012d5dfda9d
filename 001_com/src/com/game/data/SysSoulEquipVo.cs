/*
 * Keys a uint equip value to a jagged uint soul array.
 */
using UnityEngine;
namespace com.game.data{
	public class SysSoulEquipVo {
		public uint unikey;
		public uint equip;
		public uint[][] soul;
	}
}
