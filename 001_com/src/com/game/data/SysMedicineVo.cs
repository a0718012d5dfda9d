/*
 * Field-only class with type, name, icon, silver and need_lvl fields.
 */
namespace com.game.data
{
    public class SysMedicineVo
    {
        public uint unikey;
        public uint type;
        public string name;
        public uint icon;
        public uint silver;
        public uint need_lvl;
    }
}
