/*
 * Field-only class: an id, a mon_id array and a goods_name string.
 */
namespace com.game.data
{
    public class SysKillerCollectionVo
    {
        public uint unikey;
        public uint id;
        public uint[] mon_id;
        public string goods_name;
    }
}
