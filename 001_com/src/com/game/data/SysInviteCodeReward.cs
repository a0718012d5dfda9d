/*
 * Field-only class; reward is jagged, condition flat, desc plain text.
 */
namespace com.game.data
{
    public class SysInviteCodeReward
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint[][] reward;
        public uint[] condition;
        public string desc;
    }
}
