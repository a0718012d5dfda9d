/*
 * Field-only class; attr is a jagged uint array, and mini_icon is a string though icon is an int.
 */
namespace com.game.data
{
    public class SysMedal
    {
        public uint unikey;
        public string name;
        public int star;
        public int next;
        public uint[][] attr;
        public int through;
        public int icon;
        public int color;
        public int level;
        public string mini_icon;
    }
}
