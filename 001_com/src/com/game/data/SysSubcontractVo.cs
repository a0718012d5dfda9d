/*
 * Holds url and re_url strings with uint id, priority and is_tan fields.
 */
using UnityEngine;
namespace com.game.data{
	public class SysSubcontractVo  {
		public uint unikey;
		public uint id;
		public string url;
		public string re_url;
		public uint priority;
		public uint is_tan;
	}
}
