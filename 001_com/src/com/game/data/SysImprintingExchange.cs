/*
 * Field-only class pairing an id with type and material numbers.
 */
namespace com.game.data
{
    public class SysImprintingExchange
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint material;
    }
}
