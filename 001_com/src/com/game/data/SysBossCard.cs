/*
 * Public-field record with no behaviour.
 */
namespace com.game.data
{
    public class SysBossCard
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint[][] guild;
        public string name;
        public uint icon;
        public uint color;
        public uint fragment;
        public uint[] number;
        /// <summary>
        /// Three levels of jagged uint arrays; any level may be null or differ in length, so check
        /// each index.
        /// </summary>
        public uint[][][] att;
    }
}
