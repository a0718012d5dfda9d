/*
 * Field-only class pairing a signed power_percentage with a signed factor.
 */
namespace com.game.data
{
    public class SysMapPowerFactorVo
    {
        public uint unikey;
        public int power_percentage;
        public int factor;
    }
}
