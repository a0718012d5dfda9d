/*
 * Public-field record with no methods; its strings and arrays start null and its numbers start at
 * zero.
 */
namespace com.game.data
{
    public class SysDailyActivityVo
    {
        public uint unikey;
        public int id;
        public int order;
        public string name;
        public int type;
        public uint[] tab;
        public string times;
        public int limit;
        public int each;
        public int max;
        public int icon;
        /// <summary>
        /// Stored as a byte, so only values from 0 to 255 fit.
        /// </summary>
        public byte color;
        public string rewards;
        public string rewards_bind;
        public string info;
        public string mode;
        public string des;
        public uint ranks;
        public uint[] map;
        public uint is_limit;
        /// <summary>
        /// This bool, like is_inter, stays false unless it is assigned.
        /// </summary>
        public bool is_match;
        public bool is_inter;
        public uint level;
        public uint[] max_reward;
    }
}
