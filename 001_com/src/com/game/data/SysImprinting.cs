/*
 * Field-only class; grow is a jagged array, exp a flat uint array.
 */
namespace com.game.data
{
    public class SysImprinting
    {
        public uint unikey;
        public uint id;
        public uint[][] grow;
        public uint[] exp;
    }
}
