/*
 * Field-only class; id is a byte, point and reward are unsigned.
 */
namespace com.game.data
{
    public class SysLoveFightRewardVo
    {
        public uint unikey;
        public byte id;
        public uint point;
        public uint[][] reward;
    }
}
