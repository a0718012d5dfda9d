/*
 * Record of public fields with no behaviour.
 */
namespace com.game.data
{
    public class SysDailyGoalVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int[] icon;
        public string desc;
        public string item_reward;
        public int need_times;
        public int need_lvl;
        /// <summary>
        /// The start and end times are kept as strings; no parsing or ordering check happens here.
        /// </summary>
        public string start_time;
        public string end_time;
        public int res_id;
        public int direction;
    }
}
