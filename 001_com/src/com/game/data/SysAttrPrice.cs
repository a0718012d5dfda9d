/*
 * Four public fields with no behaviour; price is unsigned, so it cannot go negative.
 */
namespace com.game.data
{
    public class SysAttrPrice
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint price;
    }
}
