/*
 * Field-only class: three jagged reward arrays and four uint mail fields; bet_win_mail has no
 * matching reward array.
 */
namespace com.game.data
{
    public class SysJobDuelFinalVo
    {
        public uint unikey;
        public uint section;
        public uint pk_type;
        public uint[][] reward;
        public uint[][] final_reward;
        public uint mail;
        public uint final_mail;
        public uint bet_win_mail;
        public uint[][] bet_lose_reward;
        public uint bet_lose_mail;
    }
}
