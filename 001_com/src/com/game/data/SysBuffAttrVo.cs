/*
 * Record pairing two unsigned ids and their names with a buff array, with no logic.
 */
namespace com.game.data
{
    public class SysBuffAttrVo
    {
        public uint unikey;
        public uint buff_attr_id;
        public string buff_attr_name;
        public uint resist_attr_id;
        public string resist_attr_name;
        public uint[] buff;
    }
}
