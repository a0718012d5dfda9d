/*
 * Field-only class with twelve separately named three-level uint arrays, cell_1 to cell_12, beside
 * type, lvl, cell_number and talk.
 */
using UnityEngine;
namespace com.game.data{
	public class SysStoresVo {
		public uint unikey;
		public int type;
		public int lvl;
		public int cell_number;
		public string talk;

		/// <summary>
		/// Nothing in this class ties cell_number to these twelve fields; each stays null until
		/// assigned.
		/// </summary>
		public uint[][][] cell_1;
		public uint[][][] cell_2;
		public uint[][][] cell_3;
		public uint[][][] cell_4;
		public uint[][][] cell_5;
		public uint[][][] cell_6;
		public uint[][][] cell_7;
		public uint[][][] cell_8;
		public uint[][][] cell_9;
		public uint[][][] cell_10;
		public uint[][][] cell_11;
		public uint[][][] cell_12;
	}
}
