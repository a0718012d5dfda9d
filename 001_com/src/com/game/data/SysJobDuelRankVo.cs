/*
 * Field-only class; fight is a ulong, wider than its other numeric fields.
 */
namespace com.game.data
{
    public class SysJobDuelRankVo
    {
        public uint unikey;
        public uint section;
        public uint rank;
        public ulong fight;
        public uint[][] reward;
    }
}
