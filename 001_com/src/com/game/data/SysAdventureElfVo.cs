/*
 * Record of public fields without methods.
 */
namespace com.game.data
{
    public class SysAdventureElfVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint icon;
        /// <summary>
        /// Because it is a byte, qlty holds only 0 to 255; larger values cannot be stored here.
        /// </summary>
        public byte qlty;
        public int request;
        public int type;
        public int time;
        public int[][] reward;
        public int exp;
    }
}
