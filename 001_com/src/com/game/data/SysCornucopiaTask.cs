/*
 * Six public fields with no behaviour; every number is unsigned and starts at zero.
 */
namespace com.game.data
{
    public class SysCornucopiaTask
    {
        public uint unikey;
        public uint id;
        public uint type;
        public string name;
        public uint need;
        public uint add;
    }
}
