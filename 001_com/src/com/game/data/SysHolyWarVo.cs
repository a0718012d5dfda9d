/*
 * Field-only class: ids, a map number and jagged reward rows.
 */
namespace com.game.data
{
    public class SysHolyWarVo
    {
        public uint unikey;
        public uint id;
        public uint map;
        public uint[][] reward;
    }
}
