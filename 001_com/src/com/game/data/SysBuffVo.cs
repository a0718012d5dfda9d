/*
 * One row of the buff table. BaseDataMgr.GetSysBuffVo scans every row to find one by id, or by id
 * and lvl together, so an id alone may match several rows.
 */
namespace com.game.data
{
    public class SysBuffVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string desc;
        public int lvl;
        public bool is_debuff;
        public int type;
        public int[] valueArray;
        public int last_type;
        public uint last_val;
        public int last_val_pet;
        public int last_interval;
        public bool dead_remove;
        public int res;
        public bool show;
        public int effect;
        public int eff_position;
        public bool can_turn;
        public int target;
        public int state_perform;
        public uint is_display;
    }
}
