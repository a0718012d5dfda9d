/*
 * Field-only class; silver and solid are strings, increment is a flat int array, and att and
 * goods_tu are jagged int arrays.
 */
using UnityEngine;
namespace com.game.data{
	public class SysStrenthVo {
		public uint unikey;
    	public int strenlvl;
		public string silver;
		public string solid;
		public int use_id;
		public int[] increment;
		public int success;
		public int[][] att;
		public int[][] goods_tu;
	}
}
