/*
 * Record holding a flat request array and a jagged reward array, with no methods.
 */
namespace com.game.data
{
    public class SysAdventureRobVo
    {
        public uint unikey;
        public uint id;
        public int[] request;
        public int[][] reward;
    }
}
