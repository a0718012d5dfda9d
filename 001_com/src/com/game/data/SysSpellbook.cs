/*
 * Field-only class mixing signed arrays (goods, bless_value, aptitude_max, grow_max, rewards) with
 * unsigned ones (att, skill).
 */
using UnityEngine;
namespace com.game.data{
    public class SysSpellbook {
		public uint unikey;
		public int level;
		public string name;
		public byte color;
		public uint[][][] att;
		public int[] goods;
		public uint model;
		public uint model_res;
		public uint head_pic;
		public uint[] skill;
		public uint talent_skill;
		/// <summary>
		/// The only bool field; it reads false unless something assigns it.
		/// </summary>
		public bool clear;
		public int[] bless_value;
		public uint level_2;
		public int[] aptitude_max;
		public int[] grow_max;
		public int[][] rewards;
		public uint show_angle;
		public uint model_radio;
	}
}
