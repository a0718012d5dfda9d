/*
 * Field-only class; mainid and subid are strings, while maintype, subtype, priority and job are
 * ints.
 */
using UnityEngine;
namespace com.game.data{
	public class SysReadyLoadVo  {
		public uint unikey;
		public int id;
		public int maintype;
		public int subtype;
		public string mainid;
		public string subid;
		public int priority;
		public int job;
	}
}
