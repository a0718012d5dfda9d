using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysExploration
	{
		
        public uint unikey;
        public int type;  // TYPE
        public int star;  // 星级
        public int ID;  // 探宝地点ID
        public string name;  // 名称
        public string desc;  // 描述
        public int map_id;  // 探宝副本
        public int res_id;  // 图片
        /// <summary>
        /// reward_show stays a raw string, unlike the int map_id and res_id.
        /// </summary>
        public string reward_show;  // 奖励显示
	}
}
