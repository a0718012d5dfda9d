/*
 * Field-only class; pos is a flat uint array beside map and mon_lvl.
 */
namespace com.game.data
{
    public class SysMonsterPosVo
    {
        public uint unikey;
        public uint id;
        public uint map;
        public uint[] pos;
        public uint mon_lvl;
    }
}
