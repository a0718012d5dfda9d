/*
 * Field-only class; id, order, color and side are bytes limited to 0 to 255, and buff, buff_win
 * and cost are uint arrays.
 */
using UnityEngine;
namespace com.game.data{
	public class SysSideFoodVo  {
		public uint unikey;
		public byte id;
		public byte order;
		public string name;
		public string desc;
		public uint icon;
		public byte color;
		public uint[] buff;
		public uint[] buff_win;
		public uint[] cost;
		public byte side;
	}
}
