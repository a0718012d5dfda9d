/*
 * Field-only class; reward is jagged, model a flat array beside model_type.
 */
namespace com.game.data
{
    public class SysLoginGiftVo
    {
        public uint unikey;
        public uint id;
        public uint[][] reward;
        public uint[] model;
        public uint model_type;
    }
}
