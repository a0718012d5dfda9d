using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]	
    public class SysGuildShopVo
	{
        public uint unikey;
        public uint id;  // ID
        public string name;  // 名称
        public string desc;  // 介绍
        public byte type;  // 类型
        public byte authority;  // 权限
        public byte cost_type;  // 花费类型 0不需要 1资金 2繁荣度 3钻石（绑） 4钻石 5铜钱
        public uint cost;  // 花费值
        public byte target;  // 目标类型 0全服 1某人
        /// <summary>
        /// limit is a byte array, so each slot caps at 255.
        /// </summary>
        public byte[] limit;  // 限购栏位
        /// <summary>
        /// reward nests three uint levels, while red_packet and buff nest two.
        /// </summary>
        public uint[][][] reward;  // 奖励 0非物品（数值）1任意背包 2铜钱背包
        public uint[][] red_packet;  // 红包0需满足多少充值降序排列 1首次赠送轮数
        public uint[][] buff;  // 祈福
        public byte tag;  // 标签 0无 1热卖 2新品
        public uint icon;  // 图标
        public byte color;  // 背景色
	}
}
