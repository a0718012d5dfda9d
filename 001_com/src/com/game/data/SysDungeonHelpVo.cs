using System;
using XLua;

namespace com.game.data
{
    [Hotfix]
    [Serializable]
    public class SysDungeonHelpVo
    {
        public uint unikey;
        public int id;  // ID
        public string name;  // 活动名称
        public string target;  // 活动目标
        public int time;  // 开启时间
        /// <summary>
        /// data_1 to data_3 are kept as raw strings; this record does no parsing.
        /// </summary>
        public string data_1;  // 数据1
        public string data_2;  // 数据2
        public string data_3;  // 数据3
        public string goods;  // 可获得资源
        public string help;  // 活动简介
        public int dun_type;  // 副本类型
    }
}
