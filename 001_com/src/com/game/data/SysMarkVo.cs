/*
 * Field-only class; value stays a string while attr, quality and power are ints.
 */
namespace com.game.data
{
    public class SysMarkVo
    {
        public uint unikey;
        public int id;
        public int attr;
        public string name;
        public string value;
        public int lvl_limit;
        public int quality;
        public int power;
    }
}
