/*
 * Field-only class with type, price, exp and a flat uint reward array.
 */
namespace com.game.data
{
    public class SysLoveBabyRrainVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint price;
        public uint exp;
        public uint[] reward;
    }
}
