/*
 * Field-only class; condition, model and show_angle are uint arrays, type and rank are signed, the
 * other numbers unsigned.
 */
namespace com.game.data
{
    public class SysListActivityVo
    {
        public uint unikey;
        public int type;
        public int rank;
        public uint[] condition;
        public string name;
        public uint time;
        public uint mode_type;
        public uint[] model;
        public uint model_ratio;
        public uint[] show_angle;
        public uint model_hight;
    }
}
