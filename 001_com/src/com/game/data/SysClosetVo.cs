/*
 * Record of public fields with no methods; number is stored as a string, not as a numeric type.
 */
namespace com.game.data
{
    public class SysClosetVo
    {
        public uint unikey;
        public int id;
        public string skill;
        public int fragment;
        public string number;
        public int resolve_soul;
        public string ext_effect;
    }
}
