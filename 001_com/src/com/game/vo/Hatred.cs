/*
 * Plain record of a type code, an id and a value, each defaulting to zero.
 */
namespace com.game.vo
{
    public class Hatred
    {
        public int type = 0;
        public ulong id = 0;
        public ulong value = 0;
    }
}
