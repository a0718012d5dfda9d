/*
 * Field-only class of uint codes such as type, subtype, level, tran and condition, plus a jagged
 * reward array and dec text.
 */
using UnityEngine;

namespace com.game.data
{
	public class SysSevenDayVo
	{
		public uint unikey;
		public uint id;
		public string name;
		public uint type;
		public uint subtype;
		public uint level;
		public uint tran;
		public uint condition;
		public uint[][] reward;
		public string dec;
	}
}
