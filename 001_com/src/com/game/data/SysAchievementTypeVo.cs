/*
 * Four-field record with no logic; the int type can hold negative values, unlike the uint fields.
 */
namespace com.game.data
{
    public class SysAchievementTypeVo
    {
        public uint unikey;
        public int type;
        public string name;
        public uint icon;
    }
}
