/*
 * Field-only class: a way number and jagged signed-int pos rows.
 */
namespace com.game.data
{
    public class SysLoveCarVo
    {
        public uint unikey;
        public uint way;
        public int[][] pos;
    }
}
