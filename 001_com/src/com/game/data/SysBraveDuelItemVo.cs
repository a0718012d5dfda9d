/*
 * Public-field record with no methods.
 */
namespace com.game.data
{
    public class SysBraveDuelItemVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public string use;
        /// <summary>
        /// This is jagged, so each inner uint array can have its own length.
        /// </summary>
        public uint[][] effect;
        public uint[] honor;
        public uint[] diam;
        public uint icon;
    }
}
