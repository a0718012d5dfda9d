/*
 * Holds one holiday task row. id is a byte, while type, icon, num and add are unsigned.
 */
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysHolidayTask
    {
        public uint unikey;
        public byte id;  // 等级
        public uint type;
        public string name;  // 名称
        public uint icon;  // 图片
        public uint num;  // 条件
        public uint add;  // 奖励
    }
}
