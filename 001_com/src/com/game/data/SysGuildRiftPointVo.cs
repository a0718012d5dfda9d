/*
 * Holds one guild rift point row: a point and its multi.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix] 
    public class SysGuildRiftPointVo
	{
		
        public uint unikey;
        public uint point;  // 星图积分
        public uint multi;  // 积分倍数
	}
}
