/*
 * Field-only class; cost is three levels deep, attr jagged, next and the awake_ arrays flat.
 */
namespace com.game.data
{
    public class SysMagicLoopVo
    {
        public uint unikey;
        public uint id;
        public uint node;
        public uint[] next;
        public uint[][] attr;
        public uint[][][] cost;
        public uint[] awake_attr;
        public uint[] awake_cost;
        public uint awake_possibility;
    }
}
