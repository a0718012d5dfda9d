/*
 * Field-only class pairing a uint id with a desc string.
 */
namespace com.game.data
{
    public class SysLoveFirstVo
    {
        public uint unikey;
        public uint id;
        public string desc;
    }
}
