/*
 * Field-only class; id is a byte, desc a string, factor an int.
 */
namespace com.game.data
{
    public class SysMountFactorVo
    {
        public uint unikey;
        public byte id;
        public string desc;
        public int factor;
    }
}
