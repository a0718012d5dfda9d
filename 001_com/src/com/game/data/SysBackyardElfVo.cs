/*
 * Record with two int arrays and a size, with no methods; both arrays default to null.
 */
namespace com.game.data
{
    public class SysBackyardElfVo
    {
        public uint unikey;
        public uint id;
        public int[] pos;
        public int[] angle;
        public int size;
    }
}
