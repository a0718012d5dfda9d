/*
 * Record of two uint arrays; nothing here requires them to have the same length.
 */
namespace com.game.data
{
    public class SysDailyActivityDungeonVo
    {
        public uint unikey;
        public uint[] map_id;
        public uint[] need_lvl;
    }
}
