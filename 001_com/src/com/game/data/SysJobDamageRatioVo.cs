/*
 * Field-only class holding only a key and a signed ratio.
 */
namespace com.game.data
{
    public class SysJobDamageRatioVo
    {
        public uint unikey;
        public int ratio;
    }
}
