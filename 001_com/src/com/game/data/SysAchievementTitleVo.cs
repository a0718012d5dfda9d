/*
 * Public-field record without methods; att is jagged, so each inner uint array may have its own
 * length.
 */
namespace com.game.data
{
    public class SysAchievementTitleVo
    {
        public uint unikey;
        public uint lvl;
        public uint achievement;
        public string title_name;
        public int color;
        public uint res_id;
        public uint[][] att;
    }
}
