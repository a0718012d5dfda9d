/*
 * Record with byte fields limited to 0 to 255 and a bool finish that defaults to false.
 */
namespace com.game.data
{
    public class SysDailyTaskVo
    {
        public uint unikey;
        public string name;
        public byte loop_type;
        public uint number;
        public string desc;
        public bool finish;
        public int order;
        public byte type;
    }
}
