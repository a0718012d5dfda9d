/*
 * Field-only class; rank is a byte, so it holds 0 to 255.
 */
namespace com.game.data
{
    public class SysLoveFightRankVo
    {
        public uint unikey;
        public byte rank;
        public uint[][] reward;
    }
}
