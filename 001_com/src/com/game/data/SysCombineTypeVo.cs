/*
 * Four public fields with no behaviour; type_desc stays null until set.
 */
namespace com.game.data
{
    public class SysCombineTypeVo
    {
        public uint unikey;
        public uint type;
        public uint type_icon;
        public string type_desc;
    }
}
