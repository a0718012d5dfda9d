/*
 * Field-only class; goods is an unparsed string next to name.
 */
namespace com.game.data
{
    public class SysMediaGiftVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string goods;
    }
}
