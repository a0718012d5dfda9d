/*
 * Holds one flower row. receive is signed, while every other numeric field is unsigned.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysFlower
	{
		
        public uint unikey;
        public uint flower_id;  // ID
        public uint cost;  // 成本
        public uint give;  // 赠予魅力值
        public int receive;  // 收到魅力值
	}
}
