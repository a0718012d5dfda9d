/*
 * Record of unsigned fields plus a flat rank array and a jagged reward array, with no behaviour.
 */
namespace com.game.data
{
    public class SysBraveDuelRankVo
    {
        public uint unikey;
        public uint section;
        public uint figure;
        public uint rank_id;
        public uint[] rank;
        public uint[][] reward;
        public uint title;
    }
}
