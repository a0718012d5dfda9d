/*
 * Field-only class; awards and server_awards are jagged signed-int arrays beside a ranking.
 */
namespace com.game.data
{
    public class SysKingwarFinals
    {
        public uint unikey;
        public int ranking;
        public string desc;
        public int[][] awards;
        public int title;
        public int[][] server_awards;
    }
}
