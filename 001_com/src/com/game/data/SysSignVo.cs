/*
 * Holds the int fields day, time and vip, with goods kept as a string.
 */
using UnityEngine;
namespace com.game.data{
    public class SysSignVo {
        public uint unikey;
		public int day;
		public int time;
		public int vip;
		public string goods;
	}
}
