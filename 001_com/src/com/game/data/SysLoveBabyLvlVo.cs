/*
 * Field-only class: a level, its exp value and a reward array.
 */
namespace com.game.data
{
    public class SysLoveBabyLvlVo
    {
        public uint unikey;
        public uint lvl;
        public uint exp;
        public uint[] reward;
    }
}
