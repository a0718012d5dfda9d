/*
 * Field-only class of four uints: key, level, monster and point.
 */
namespace com.game.data
{
    public class SysLoveFightVo
    {
        public uint unikey;
        public uint level;
        public uint monster;
        public uint point;
    }
}
