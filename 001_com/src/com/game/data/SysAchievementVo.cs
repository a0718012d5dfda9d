/*
 * Record of public fields with no methods.
 */
namespace com.game.data
{
    public class SysAchievementVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int type;
        public int subtype;
        public int level;
        public int condition;
        /// <summary>
        /// This flat uint array is null until assigned, so code that reads attr must check for null
        /// before indexing it.
        /// </summary>
        public uint[] attr;
        public int reward;
        public string dec;
    }
}
