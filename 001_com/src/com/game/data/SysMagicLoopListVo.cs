/*
 * Field-only class; unlock and cost are flat uint arrays, attr and unlock_attr jagged.
 */
namespace com.game.data
{
    public class SysMagicLoopListVo
    {
        public uint unikey;
        public uint id;
        public string patern;
        public string name;
        public uint[] unlock;
        public uint[][] attr;
        public uint[] cost;
        public uint[][] unlock_attr;
    }
}
