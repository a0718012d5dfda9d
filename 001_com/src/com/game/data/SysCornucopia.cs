/*
 * Record of unsigned fields plus a task_id array, with no methods; numbers default to zero and the
 * array to null.
 */
namespace com.game.data
{
    public class SysCornucopia
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint num;
        public uint task_num;
        public uint[] task_id;
    }
}
