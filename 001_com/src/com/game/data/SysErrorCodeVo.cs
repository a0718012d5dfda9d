/*
 * Holds one error code row: an int id and its desc string.
 */
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysErrorCodeVo
    {
        public uint unikey;
        public int id;  // ID
        public string desc;  // 描述
    }
}
