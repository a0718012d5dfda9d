using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysHoliday
    {
        public uint unikey;
        public byte id;  // ID
        public uint type_id;  // 类型ID对应icon
        public byte photo;  // 图版
        public string language;  // 活动语言包
        /// <summary>
        /// time is a jagged int array, so each inner array may hold a different number of parts.
        /// </summary>
        public int[][] time;  // 日期
        public string desc;  // 描述
        public string tab;  // Tab
    }
}
