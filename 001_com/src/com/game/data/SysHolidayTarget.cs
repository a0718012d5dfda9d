/*
 * Holds one holiday target row: a byte id and a name.
 */
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysHolidayTarget
    {
        public uint unikey;
        public byte id;  // 推送类型
        public string name;  // 名称

    }
}
