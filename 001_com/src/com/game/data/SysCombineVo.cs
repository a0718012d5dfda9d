/*
 * Record of public fields with no methods.
 */
namespace com.game.data
{
    public class SysCombineVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint job;
        public uint[] target;
        public uint target_quality;
        public string target_name;
        /// <summary>
        /// Jagged uint array whose rows may vary in length, so each row must be indexed separately.
        /// </summary>
        public uint[][] formula;
        public uint[] cost;
        public uint chance;
    }
}
