/*
 * Field-only class: a level plus four int columns, quality_1 to quality_4.
 */
namespace com.game.data
{
    public class SysMarkGrowUpVo
    {
        public uint unikey;
        public int level;
        public int quality_1;
        public int quality_2;
        public int quality_3;
        public int quality_4;
    }
}
