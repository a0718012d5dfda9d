/*
 * Field-only class; hurt, att_max, def_p and def_m are each flat uint arrays.
 */
namespace com.game.data
{
    public class SysMedicineGrowUpVo
    {
        public uint unikey;
        public uint level;
        public uint exp;
        public uint[] hurt;
        public uint[] att_max;
        public uint[] def_p;
        public uint[] def_m;
    }
}
