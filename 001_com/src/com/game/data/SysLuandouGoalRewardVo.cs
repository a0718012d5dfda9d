/*
 * Field-only class; reward stays an unparsed string beside an int id.
 */
namespace com.game.data
{
    public class SysLuandouGoalRewardVo
    {
        public uint unikey;
        public int id;
        public string reward;
    }
}
