/*
 * Holds one guild red packet row: an id, a type and two unsigned limit values.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildRedPacketVo
	{
		
        public uint unikey;
        public uint id;  // 红包类型
        public uint type;  // 红包类型
        public uint recharge_limit;  // 充值额
        public uint red_limit;  // 红包额
	}
}
