/*
 * Field-only class pairing a signed level with its exp.
 */
namespace com.game.data
{
    public class SysMountGrow
    {
        public uint unikey;
        public int level;
        public int exp;
    }
}
