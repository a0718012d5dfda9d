/*
 * Field-only class holding goods plus three parallel groups of model fields, numbered 1 to 3.
 */
namespace com.game.data
{
    public class SysInitialCharge
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint title;
        public uint[] goods;
        /// <summary>
        /// Groups 1 and 2 share the same field set (type, ids, words, ratio, angle, height); group
        /// 3 has no words, ratio or angle.
        /// </summary>
        public uint model1_type;
        public uint[] model1_id;
        public string words_left;
        public uint[] model1_ratio;
        public uint[] show_angle1;
        public uint model_height1;
        public uint model2_type;
        public uint[] model2_id;
        public string words_right;
        public uint[] model2_ratio;
        public uint[] show_angle2;
        public uint model_height2;
        public uint model3_type;
        public uint[] model3_id;
        public uint model_height3;
        public int model_little;
        public int model_size;
    }
}
