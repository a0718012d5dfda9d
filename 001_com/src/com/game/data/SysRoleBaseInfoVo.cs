/*
 * Field-only class; SkillList is kept as one string rather than a collection, and weapon and print
 * are ints.
 */
using UnityEngine;

namespace com.game.data{
	public class SysRoleBaseInfoVo {
		public uint unikey;
		public int JobId;
		public string Name;
		public string Model;
		public int print;
		public  string SkillList;
		public int weapon;
	}
}
