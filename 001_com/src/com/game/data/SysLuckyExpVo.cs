/*
 * Field-only class mapping a uint id to an exp value.
 */
namespace com.game.data
{
    public class SysLuckyExpVo
    {
        public uint unikey;
        public uint id;
        public uint exp;
    }
}
