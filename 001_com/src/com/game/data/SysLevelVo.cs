/*
 * Field-only class of ints and strings; five int fields each have a matching _award string.
 */
namespace com.game.data
{
    public class SysLevelVo
    {
        public uint unikey;
        public int id;
        public string lvl_name;
        public int reward_title;
        /// <summary>
        /// reward_item and attr stay unparsed strings; this class does no parsing of its own.
        /// </summary>
        public string reward_item;
        public int spirit;
        public int equipment;
        public int medicine;
        public int trump;
        public int equip;
        public string spirit_award;
        public string equipment_award;
        public string medicine_award;
        public string trump_award;
        public string equip_award;
        public int map;
        public int res_id;
        public string attr;
        public int capacity;
    }
}
