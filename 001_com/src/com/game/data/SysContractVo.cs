/*
 * Record of unsigned numbers and two flat uint arrays; it has no methods, so it does no range
 * checks.
 */
namespace com.game.data
{
    public class SysContractVo
    {
        public uint unikey;
        public uint type;
        public uint lvl;
        public uint[] att;
        public uint[] goods;
        public uint number;
        public uint diam;
        public uint vip_lvl;
    }
}
