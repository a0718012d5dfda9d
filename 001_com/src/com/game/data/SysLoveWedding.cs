/*
 * Field-only class holding a key and one uint, hot.
 */
namespace com.game.data
{
    public class SysLoveWedding
    {
        public uint unikey;
        public uint hot;
    }
}
