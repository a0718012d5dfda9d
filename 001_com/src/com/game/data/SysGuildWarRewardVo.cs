/*
 * Holds one guild war reward row: an id and a goods string.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysGuildWarRewardVo
	{
		
        public uint unikey;
        public int id;  // 序号
        public string goods;  // 每次奖励
	}
}
