/*
 * Field-only class; type is a byte, reward jagged, intimate a uint.
 */
namespace com.game.data
{
    public class SysLoveRewardVo
    {
        public uint unikey;
        public uint id;
        public string desc;
        public byte type;
        public uint[][] reward;
        public uint intimate;
    }
}
