/*
 * Field-only class; lvl and pos are signed ints while unikey is uint.
 */
namespace com.game.data
{
    public class SysImprintingOpen
    {
        public uint unikey;
        public int lvl;
        public int pos;
    }
}
