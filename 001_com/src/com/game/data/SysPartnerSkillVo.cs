/*
 * Field-only class; goods is a jagged uint array beside four int fields.
 */
namespace com.game.data
{
    public class SysPartnerSkillVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int skill;
        public int qinmi;
        public uint[][] goods;
    }
}
