/*
 * Field-only class; reward is three levels deep (uint[][][]), and show_angle is its only signed
 * array, beside unsigned icon and model arrays.
 */
using UnityEngine;
namespace com.game.data{
	public class SysRechargeVo{
		public  uint unikey;
		public  uint id;
		public  string name;
		public  uint[] icon;
		public  uint condition;
		public  uint[][][] reward;
		public uint model_type;
		public uint[] model;
		public uint zhanli;
		public uint model_ratio;
		public int[] show_angle;
		public int model_hight;
	}
}
